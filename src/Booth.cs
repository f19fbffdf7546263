/*
 * Hosts a page in a WebView2 control, sized either as a resizable main window or as a fixed 9:16
 * output window. On first show it awaits the shared Studio environment, turns off browser settings
 * and menus, lets only the first navigation through, and blocks new windows. It then forwards the
 * page's messages to Studio.Handle and loads Studio.Html. Send posts JSON to the page only after a
 * caller sets Loaded.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization.Json;
using System.Speech.Synthesis;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;

internal class Booth : Form {
	public readonly WebView2 View = new WebView2();
	public readonly bool IsOutput;
	public bool Loaded;
	public Booth(bool output) {
		IsOutput = output;
		Text = output ? "CuePop — Output" : "CuePop";
		StartPosition = FormStartPosition.CenterScreen;
		BackColor = View.DefaultBackgroundColor = Color.FromArgb(21, 20, 25);
		Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
		Rectangle work = Screen.PrimaryScreen.WorkingArea;
		// Output height unit, kept within 16..60; for example a 1040-pixel working height gives
		// (1040-80)/16 = 60, so a 540×960 window.
		int size = Math.Max(16, Math.Min(60, (work.Height - 80) / 16));
		ClientSize = output ? new Size(size * 9, size * 16)
			: new Size(Math.Min(1080, work.Width - 54), Math.Min(810, work.Height - 86));
		MinimumSize = output ? new Size(220, 370) : new Size(760, 550);
		if (output) {
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
		}
		View.Dock = DockStyle.Fill;
		Controls.Add(View);
		Shown += async delegate {
			try {
				CoreWebView2Environment environment = await Studio.EnvironmentTask;
				await View.EnsureCoreWebView2Async(environment);
				// The form may close while the awaits above are running.
				if (IsDisposed) return;
				CoreWebView2 core = View.CoreWebView2;
				core.Settings.AreDefaultContextMenusEnabled = false;
				core.Settings.AreDevToolsEnabled = false;
				core.Settings.AreBrowserAcceleratorKeysEnabled = false;
				core.Settings.IsZoomControlEnabled = false;
				core.Settings.IsStatusBarEnabled = false;
				core.Settings.AreDefaultScriptDialogsEnabled = false;
				bool initial = true;
				core.NavigationStarting += delegate (object s, CoreWebView2NavigationStartingEventArgs e) {
					// Any navigation after the first is cancelled, as is a first one that is not
					// about:blank or data:text/html.
					if (!initial || (e.Uri != "about:blank" && !e.Uri.StartsWith("data:text/html", StringComparison.OrdinalIgnoreCase)))
						e.Cancel = true;
					initial = false;
				};
				core.NewWindowRequested += delegate (object s, CoreWebView2NewWindowRequestedEventArgs e) { e.Handled = true; };
				core.WebMessageReceived += delegate (object s, CoreWebView2WebMessageReceivedEventArgs e) {
					Studio.Handle(this, e.WebMessageAsJson);
				};
				core.NavigateToString(Studio.Html);
			} catch (Exception exception) {
				Studio.Failure(exception);
			}
		};
	}

	public void Send(object message) {
		// Posting is skipped without error when the form is closed or Loaded is false.
		if (!IsDisposed && !View.IsDisposed && Loaded)
			View.CoreWebView2.PostWebMessageAsJson(Studio.Json.Serialize(message));
	}
}
