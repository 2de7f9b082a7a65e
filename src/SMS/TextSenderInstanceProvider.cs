/*
 * Picks the text sender type at runtime. Each factory call reads a class path from the app
 * settings, turns it into a type and asks the resolver for an instance of that type. The factory
 * method and its arguments are ignored.
 */
using System;
using System.Reflection;
using Zalrivel.Utils.Settings.Interfaces;
using Ninject.Extensions.Factory;
using Ninject.Parameters;
using Factory = Ninject.Extensions.Factory.Factory;


namespace Zalrivel.Utils.SMS
{
    public class TextSenderInstanceProvider : IInstanceProvider
    {
        public object GetInstance(Factory.IInstanceResolver instanceResolver, MethodInfo methodInfo, object[] arguments)
        {
            var appSettings = (IUtilsAppSettings)instanceResolver.Get(typeof(IUtilsAppSettings), null, null, new IParameter[0], false);
            // Type.GetType needs an assembly-qualified name for types outside the calling assembly
            // and mscorlib.
            var type = Type.GetType(appSettings.SMSProviderClassPath);
            return instanceResolver.Get(type, null, null, new IParameter[0], false);
        }
    }
}
