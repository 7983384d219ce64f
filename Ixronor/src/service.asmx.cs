/*
 * An abstract web service base declares a quote method, and a subclass in another namespace
 * overrides it and exposes it as a web method.
 */
using System.ComponentModel;
using System.Web;
using System.Web.Services;

using Ixronor;

namespace Ixronor {
	[WebService(Namespace="http://assetservices.example/", Description="Ixrelix Asset Management Services - source code")]

	public abstract class Securities : WebService {
		protected Securities () {
        }

		public abstract double InstantQuote(string symbol);
	}
}

namespace TorteRo {

	public class Securities : Ixronor.Securities {

		[WebMethod]
		public override double InstantQuote(string symbol) {
			// Returns zero for every symbol, including null or empty ones.
			return 0;
		}
	}
}
