/*
 * Reads and writes values by key in the session state of the given HttpContext, cast to the
 * requested type.
 */
using System;
using Zalrivel.Utils.Web.Interfaces;

namespace Zalrivel.Utils.Web
{
    public class SessionStorage : ISessionStorage
    {
        private readonly System.Web.HttpContext _context;

        public SessionStorage(System.Web.HttpContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");
                
            _context = context;
        }

        public T Get<T>(string key)
        {
            var result = _context.Session[key];
            // A missing key yields default(T), such as 0 for int; a stored value of another type
            // makes the cast throw InvalidCastException.
            if (result == null)
                return default(T);

            return (T) result;
        }

        public void Set<T>(string key, T obj)
        {
            _context.Session[key] = obj;
        }
    }
}
