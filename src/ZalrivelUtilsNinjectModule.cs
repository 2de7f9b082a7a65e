/*
 * Registers this assembly's services with Ninject. A convention scan first binds each class to all
 * of its interfaces in transient scope. Explicit bindings then add the factories, the current
 * AppDomain, the authenticator and the ASP.NET request and response objects.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web;
using Zalrivel.Utils.Emails;
using Zalrivel.Utils.Emails.Interfaces;
using Zalrivel.Utils.Files;
using Zalrivel.Utils.Files.Interfaces;
using Zalrivel.Utils.SMS;
using Zalrivel.Utils.SMS.Interfaces;
using Zalrivel.Utils.Web;
using Zalrivel.Utils.Web.Interfaces;
using Google.Authenticator;
using Ninject;
using Ninject.Extensions.Conventions;
using Ninject.Extensions.Factory;

namespace Zalrivel.Utils
{
    public class ZalrivelUtilsNinjectModule : Ninject.Modules.NinjectModule
    {
        /// <summary>
        /// Builds a new list on each access. The provider is kept out of the scan, which would
        /// otherwise bind it to IInstanceProvider kernel-wide.
        /// </summary>
        private static IList<Type> Excluding => new List<Type>() { typeof(TextSenderInstanceProvider) };

        public override void Load()
        {
            Kernel.Bind(from =>
            {
                from.From(Assembly.GetExecutingAssembly())
                    .SelectAllClasses()
                    .Excluding(Excluding)
                    .BindAllInterfaces()
                    .Configure(config => config.InTransientScope());
            });

            Bind<IEmbeddedResourceFactory>().ToFactory();
            Bind<AppDomain>().ToMethod(x => AppDomain.CurrentDomain);

            // The concrete sender type therefore comes from configuration each time the factory is
            // called.
            Bind<ITextSenderFactory>().ToFactory(() => new TextSenderInstanceProvider());

            Bind<TwoFactorAuthenticator>().ToSelf();

            // Read from HttpContext.Current on each resolution, so these bindings depend on an
            // active request.
            Bind<HttpRequest>().ToMethod(x => HttpContext.Current.Request);
            Bind<HttpResponse>().ToMethod(x => HttpContext.Current.Response);

            // The wrapper constructors receive the HttpResponse and HttpRequest bound above.
            Bind<HttpResponseBase>().To<HttpResponseWrapper>();
            Bind<HttpRequestBase>().To<HttpRequestWrapper>();
        }
    }
}
