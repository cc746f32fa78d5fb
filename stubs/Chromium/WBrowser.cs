// Stand-in for the Chromium engine that renders no page: it shows the URL and the script calls as text.
using System.IO;
using System.Windows.Controls;

#if CHROMIUM32
namespace Chromium32
#else
namespace Chromium64
#endif
{
    public class WBrowser : TextBlock
    {
        public bool Init(string tPath, string cachePath)
        {
            Directory.CreateDirectory(cachePath);
            return Directory.Exists(tPath);
        }

        public bool bolOpenURL(string strURL)
        {
            Text = strURL;
            return true;
        }

        public void ExecuteJavaScriptAsync(string funName, string[] parms)
        {
            Text += "\n" + GetExecuteJavaScriptResult(funName, parms, 0);
        }

        public string GetExecuteJavaScriptResult(string funName, string[] parms, int OutTimes)
        {
            return funName + "(" + string.Join(",", parms ?? new string[0]) + ")";
        }
    }
}
