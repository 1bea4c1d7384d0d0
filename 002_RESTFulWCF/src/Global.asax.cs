/*
 * On application start, registers the EFResource service under the "ef" route so its GET and POST
 * answer there.
 */
using System;
using System.Web;
using System.ServiceModel.Activation;
using System.Web.Routing;
using Microsoft.ApplicationServer.Http;
using Microsoft.ApplicationServer.Http.Activation;

namespace RESTFul_WCF
{
    public class Global : System.Web.HttpApplication
    {
        protected void Application_Start(object sender, EventArgs e)
        {
            RouteTable.Routes.MapServiceRoute<EFResource>("ef"); 	
        }
    }

}
