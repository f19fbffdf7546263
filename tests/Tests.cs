/*
 * Opens Booths as Main does and plays their pages through the WebView2 stand-in.
 */
using System.Windows.Forms;
using Xunit;

public class Tests {
	static Booth Open(bool output) {
		Booth booth = new Booth(output);
		booth.Show();
		// DoEvents runs the window messages queued by Show before the test drives the page.
		Application.DoEvents();
		return booth;
	}

	[Fact]
	public void ACueReachesTheOutput() {
		Booth main = Open(false), output = Studio.Output = Open(true);
		// A cue sent before either page reports ready must not reach the output's box.
		main.View.CoreWebView2.Post("{\"cue\":\"Early\"}");
		Assert.DoesNotContain("Early", output.View.Text);
		output.View.CoreWebView2.Post("\"ready\"");
		main.View.CoreWebView2.Post("\"ready\"");
		// The output's own cue is not forwarded, so only the ready reply and then Hello follow.
		output.View.CoreWebView2.Post("{\"cue\":\"Own\"}");
		main.View.CoreWebView2.Post("{\"cue\":\"Hello\"}");
		Assert.EndsWith("{\"output\":true}\n{\"cue\":\"Hello\"}\n", output.View.Text);
	}

	[Fact]
	public void ThePageLoadsOnce() {
		Booth output = Open(true);
		output.View.CoreWebView2.NavigateToString("<p>Other");
		Assert.Equal(Studio.Html + "\n", output.View.Text);
		// The client area must be 9 wide to 16 high, e.g. 450 by 800 gives 7200 on both sides.
		Assert.Equal(output.ClientSize.Width * 16, output.ClientSize.Height * 9);
	}
}
