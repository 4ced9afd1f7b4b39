// Stand-in for CefSharp (embedded Chromium): objects bound for the page's script, kept by the
// name the script uses to reach them.
using System.Collections.Generic;

namespace CefSharp
{
    public class JavascriptObjectRepository
    {
        public IDictionary<string, object> Objects { get; } = new Dictionary<string, object>();

        public void Register(string name, object objectToBind, bool isAsync)
        {
            Objects[name] = objectToBind;
        }
    }
}
