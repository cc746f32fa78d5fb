/*
 * Loads a browser assembly matching the process bitness at runtime and forwards calls to it by
 * reflection. Init picks Chromium32 or Chromium64, adds the matching suffix to the dependency
 * folder, creates the WBrowser instance, and caches its methods. It then calls that instance's
 * Init with the folder and cache path, and hosts it in the grid on success. The other public
 * methods check IsInitSuccess first, so Init must succeed before navigation or script calls do
 * anything.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using System.IO;

namespace UWebBrowser
{
    /// <summary>
    /// ChromiumBrowser.xaml 的交互逻辑
    /// </summary>
    public partial class ChromiumBrowser : UserControl
    {
        /// <summary>
        /// Kept as object because its type is only known after the assembly is loaded.
        /// </summary>
        object webView;
        MethodInfo _bolOpenURL;
        MethodInfo _ExecuteJavaScriptAsync;
        MethodInfo _GetExecuteJavaScriptResult;

        /// <summary>
        /// Set only by Init and read by every forwarding method as the gate for reflection calls.
        /// </summary>
        bool IsInitSuccess = false;

        public ChromiumBrowser()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 初始化UWeb
        /// </summary>
        /// <param name="tPath">依赖文件路径</param>
        /// <param name="cachePath">缓存路径</param>
        /// <returns>初始化是否成功</returns>
        public bool Init(string tPath, string cachePath)
        {
            try
            {
                string strdllName = "Chromium32";
                if (Environment.Is64BitProcess)
                {
                    strdllName = "Chromium64";
                    // The suffix is appended directly: tPath "C:\deps" becomes "C:\deps64", so the
                    // loaded file is "C:\deps64\Chromium64.dll".
                    tPath += "64";
                }
                else
                {
                    tPath += "32";
                }

                string dllPath = tPath + @"\" + strdllName + ".dll";
                Console.WriteLine(dllPath);
                // If the file is missing, nothing is loaded and IsInitSuccess keeps its previous
                // value.
                if (File.Exists(dllPath))
                {
                    #region 通过反射
                    Assembly Uweb = Assembly.LoadFrom(dllPath);
                    Type WebBrowserType = Uweb.GetType(strdllName + ".WBrowser");
                    webView = Activator.CreateInstance(WebBrowserType);
           

                    MethodInfo _Init = WebBrowserType.GetMethod("Init");

                    _bolOpenURL = WebBrowserType.GetMethod("bolOpenURL");

                    _ExecuteJavaScriptAsync = WebBrowserType.GetMethod("ExecuteJavaScriptAsync");

                    _GetExecuteJavaScriptResult = WebBrowserType.GetMethod("GetExecuteJavaScriptResult");

                    // The folder passed here already carries the bitness suffix.
                    IsInitSuccess = Convert.ToBoolean(_Init.Invoke(webView, new object[] { tPath, cachePath }));

                    if (IsInitSuccess)
                    {
                        grid.Children.Add((UIElement)webView);
                    }
                    #endregion
                }
            }
            catch (Exception)
            {

            }

            // Exceptions in the try block are swallowed, so the flag's last value is what the
            // caller sees.
            return IsInitSuccess;

        }
        /// <summary>
        /// 浏览器打开URL
        /// </summary>
        /// <param name="strURL">要被打开的URL</param>
        /// <returns>1.只有初始化成功才返回TRUE不管打开URL是否成功;2.失败返回FALSE</returns>
        public bool bolOpenURL(string strURL)
        {
            if (IsInitSuccess)
            {
                _bolOpenURL.Invoke(webView, new object[] { strURL });
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// 执行js函数，在初始化没成功函数判内置初始化状态不执行js函数
        /// </summary>
        /// <param name="funName">要执行的js函数字符串</param>
        /// <param name="parms">执行的参数</param>
        public void ExecuteJavaScriptAsync(string funName, string[] parms = null)
        {

            if (IsInitSuccess)
            {
                _ExecuteJavaScriptAsync.Invoke(webView, new object[] { funName, parms });
            }
        }
        /// <summary>
        /// 同步执行js得到函数的返回值
        /// </summary>
        /// <param name="funName">要执行的js函数字符串</param>
        /// <param name="parms">执行的参数</param>
        /// <param name="OutTimes">为得到函数结果输出的时间</param>
        /// <returns>执行js返回的字符串</returns>
        public string GetExecuteJavaScriptResult(string funName, string[] parms = null, int OutTimes = 2000)
        {
            string strResult = "";
            if (IsInitSuccess)
            {
                // The timeout is forwarded as the third argument, and the result is converted with
                // ToString.
                strResult = _GetExecuteJavaScriptResult.Invoke(webView, new object[] { funName, parms, OutTimes }).ToString();
            }
            return strResult;
        }
    }
}
