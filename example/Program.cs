/*
 * Creates a ChromiumBrowser, sets it up with folders under the program's base directory, opens the
 * first argument or a default URL, prints call results, then shows it in a window.
 */
using System;
using System.Windows;
using UWebBrowser;

namespace Example
{
    class Program
    {
        /// <summary>
        /// WPF needs an STA thread.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application app = new Application();
            ChromiumBrowser browser = new ChromiumBrowser();
            string path = AppDomain.CurrentDomain.BaseDirectory;
            Console.WriteLine(browser.Init(path + "Chromium", path + "cache"));
            Console.WriteLine(browser.bolOpenURL(args.Length > 0 ? args[0] : "https://example.com/"));
            browser.ExecuteJavaScriptAsync("showMessage", new string[] { "hello", "world" });
            Console.WriteLine(browser.GetExecuteJavaScriptResult("add", new string[] { "1", "2" }));
            // Run blocks until the window closes.
            app.Run(new Window { Content = browser });
        }
    }
}
