/*
 * Keeps session values in memory so that code taking HttpSessionStateBase can run without a real
 * session. The dictionary holds the values, and a parallel name collection supplies Keys.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;

namespace Zalrivel.Utils.Web
{
    public class HttpSessionStateBaseMock : HttpSessionStateBase
    {
        private readonly NameValueCollection _keyCollection = new NameValueCollection();
        private readonly Dictionary<string, object> _objects = new Dictionary<string, object>();

        public override NameObjectCollectionBase.KeysCollection Keys
        {
            get { return this._keyCollection.Keys; }
        }

        public override object this[string name]
        {
            get
            {
                object value = null;
                // An unknown name reads as null instead of throwing.
                if (this._objects.ContainsKey(name))
                {
                    value = this._objects[name];
                }

                return value;
            }
            set
            {
                this._objects[name] = value;
                // Records the name with a null value so Keys lists every name ever set. Setting
                // the same name twice still leaves one key.
                this._keyCollection[name] = null;
            }
        }
    }
}
