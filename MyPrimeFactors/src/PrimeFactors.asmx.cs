/*
 * Exposes a web method that returns the prime factors of a long as a comma-separated string.
 * GetPrimeFactors logs the call, handles 0, 1 and negative input, then passes the value to the
 * recursive trial-division Factor.
 */
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using System.Web;
using System.Web.Services;

namespace MyPrimeFactors
{
	[WebService(Namespace="http://microsoft.com/webservices/")]
	public class PrimeFactors : System.Web.Services.WebService
	{
		public PrimeFactors()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}
		
		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private IContainer components = null;
				
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}
		
		#endregion
	
		[WebMethod]
		public string GetPrimeFactors (long n)
		{
			Debug.WriteLine ("GetPrimeFactors(" + n.ToString() + ")");

			// Multiples of 100, such as 300, also raise a service-notification message box, and
			// the request waits until the box is dismissed.
			if (n % 100 == 0)
			MessageBox.Show ("GetPrimeFactors(" + n.ToString() + ")", 
							"MyPrimeFactors Web Service",
							MessageBoxButtons.OK,
							MessageBoxIcon.Information,
							MessageBoxDefaultButton.Button1,
							MessageBoxOptions.ServiceNotification);
			
			if (n == 1)
				return "1";
			else if (n == 0)
				return "Error";
			else {
				if (n < 0)
					n = -n;

				return Factor (n);
			}
		}

		private string Factor (long n)
		{
			// Testing a <= n / a stops at the square root without computing a * a. The first
			// divisor found is prime, so 12 gives "2, " + Factor(6), then "2, 2, " + Factor(3).
			// For 3 the test fails, so the result ends "2, 2, 3".
			for (long a = 2; a <= n / a; a++)
				if (n % a == 0)
					return a.ToString () + ", " + Factor (n / a);

			return n.ToString ();
		}

	}
}
