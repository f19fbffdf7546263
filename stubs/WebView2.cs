/*
 * Stand-in for WebView2, which runs on Windows alone: a text box that shows the page's HTML and,
 * a line each, the messages posted to it. Enter posts the line typed last as the page's message.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.Core {
	public class CoreWebView2Environment {
		public static Task<CoreWebView2Environment> CreateAsync() {
			return Task.FromResult(new CoreWebView2Environment());
		}
	}

	public class CoreWebView2Settings {
		/// <summary>
		/// These fields start false here and setting them changes nothing, whereas in WebView2 each
		/// of these settings starts true.
		/// </summary>
		public bool AreDefaultContextMenusEnabled, AreDevToolsEnabled, AreBrowserAcceleratorKeysEnabled,
			IsZoomControlEnabled, IsStatusBarEnabled, AreDefaultScriptDialogsEnabled;
	}

	public class CoreWebView2NavigationStartingEventArgs {
		public string Uri;
		public bool Cancel;
	}

	public class CoreWebView2NewWindowRequestedEventArgs {
		public bool Handled;
	}

	public class CoreWebView2WebMessageReceivedEventArgs {
		public string WebMessageAsJson;
	}

	public class CoreWebView2 {
		public CoreWebView2Settings Settings = new CoreWebView2Settings();
		public event EventHandler<CoreWebView2NavigationStartingEventArgs> NavigationStarting;
		public event EventHandler<CoreWebView2NewWindowRequestedEventArgs> NewWindowRequested;
		public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;
		internal TextBox Box;

		public void NavigateToString(string html) {
			var e = new CoreWebView2NavigationStartingEventArgs { Uri = "data:text/html," + html };
			NavigationStarting?.Invoke(this, e);
			if (!e.Cancel) Box.AppendText(html + "\n");
		}

		public void PostWebMessageAsJson(string json) {
			Box.AppendText(json + "\n");
		}

		internal void Post(string json) {
			WebMessageReceived?.Invoke(this, new CoreWebView2WebMessageReceivedEventArgs { WebMessageAsJson = json });
		}
	}
}

namespace Microsoft.Web.WebView2.WinForms {
	public class WebView2 : TextBox {
		public Color DefaultBackgroundColor { get; set; }
		public CoreWebView2 CoreWebView2 { get; private set; }

		public WebView2() {
			Multiline = true;
			KeyUp += delegate (object s, KeyEventArgs e) {
				if (e.KeyCode == Keys.Enter) CoreWebView2?.Post(Lines[Lines.Length - 2]);
			};
		}

		/// <summary>
		/// The environment argument is ignored and the returned task is already complete, whereas
		/// WebView2 creates its core asynchronously from the given environment.
		/// </summary>
		public Task EnsureCoreWebView2Async(CoreWebView2Environment environment) {
			CoreWebView2 = new CoreWebView2 { Box = this };
			return Task.FromResult(0);
		}
	}
}
