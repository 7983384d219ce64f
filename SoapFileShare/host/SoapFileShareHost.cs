using System ;
using System.Runtime.Remoting ;
using System.Threading ;

// Hosts Directory and File as its App.config says, until the process is stopped.
class SoapFileShareHost
{
	static void Main ()
	{
		RemotingConfiguration.Configure (
					AppDomain.CurrentDomain.SetupInformation.ConfigurationFile, false) ;
		Thread.Sleep (Timeout.Infinite) ;
	}
}
