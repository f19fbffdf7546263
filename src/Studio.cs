/*
 * Starts the output and the main Booth and holds what they share: the page, its environment and
 * the handling of its messages. "ready" marks a page Loaded and tells it whether it is the output;
 * the main page's other messages are cues, sent on to the output page.
 */
using System;
using System.Threading.Tasks;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

internal static class Studio {
	public static readonly JavaScriptSerializer Json = new JavaScriptSerializer();
	public static readonly Task<CoreWebView2Environment> EnvironmentTask = CoreWebView2Environment.CreateAsync();
	public static Booth Output;
	public const string Html = @"<body style='color:#eee'><input id=i><h1 id=c></h1><script>
var w = chrome.webview;
w.addEventListener('message', e => {
	if (e.data.output) i.hidden = true;
	if ('cue' in e.data) c.textContent = e.data.cue;
});
i.onchange = () => w.postMessage({cue: i.value});
w.postMessage('ready');
</script>";

	[STAThread]
	static void Main() {
		Output = new Booth(true);
		Output.Show();
		Application.Run(new Booth(false));
	}

	public static void Handle(Booth booth, string json) {
		if (json == "\"ready\"") {
			booth.Loaded = true;
			booth.Send(new { output = booth.IsOutput });
		} else if (!booth.IsOutput)
			Output.Send(Json.DeserializeObject(json));
	}

	public static void Failure(Exception exception) {
		MessageBox.Show(exception.Message);
	}
}
