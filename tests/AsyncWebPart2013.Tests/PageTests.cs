/*
 * Checks the served page over HTTP: each of the two parts renders a loading placeholder, a fill
 * function and an onload callback, and posting an ASP.NET callback returns that part's content.
 * The callback helper fetches the page first and replays its hidden fields, then posts the
 * callback fields.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

namespace AsyncWebPart2013.Tests
{
    // Runs against the page that example/run serves; tests/run starts it.
    public class PageTests
    {
        private const string PageUrl = "http://127.0.0.1:8080/Default.aspx";
        /// <summary>
        /// One static client is shared by every test.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        [Fact]
        public async Task PageShowsEachPartWaitingForItsCallback()
        {
            var page = await Client.GetStringAsync(PageUrl);
            foreach (var part in new[] { "SampleOne", "SampleTwo" })
            {
                // The \s* parts allow any whitespace around the image inside the div.
                Assert.Matches("<div class=\"" + part + "WebPart\" id=\"" + part + "_itemsdata\">\\s*"
                    + "<img alt=\"Loading...\" src=\"/_layouts/15/IMAGES/gears_anv4.gif\" />\\s*</div>", page);
                Assert.Contains("function fill" + part + "_itemsdata(arg, ctx)", page);
                Assert.Contains("_spBodyOnLoadFunctions.push(function() {window.WebForm_DoCallback('" + part
                    + "','getcontent',fill" + part + "_itemsdata,", page);
            }
        }

        [Theory]
        [InlineData("SampleOne")]
        [InlineData("SampleTwo")]
        public async Task CallbackAnswersThePartsContent(string part)
        {
            // The expected body is "0|" followed by the part's markup.
            Assert.Equal("0|<span class=\"" + part + "\"><span>Async Content Goes Here...</span></span>",
                await CallbackAsync(part, "getcontent"));
        }

        [Fact]
        public async Task CallbackWithAnotherArgumentAnswersNoContent()
        {
            // Any argument other than "getcontent" leaves nothing after the "0|" prefix.
            Assert.Equal("0|", await CallbackAsync("SampleOne", "refresh"));
        }

        // Posts as WebForm_DoCallback does: the page's hidden fields, then the callback's own.
        private static async Task<string> CallbackAsync(string part, string argument)
        {
            var page = await Client.GetStringAsync(PageUrl);
            var fields = new List<KeyValuePair<string, string>>();
            // The pattern expects the attributes in the order name, id, value. An input written
            // any other way is skipped.
            foreach (Match hidden in Regex.Matches(page, "<input type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                fields.Add(new KeyValuePair<string, string>(hidden.Groups[1].Value, hidden.Groups[2].Value));
            // __CALLBACKID names the control the callback goes to, and __CALLBACKPARAM carries its
            // argument.
            fields.Add(new KeyValuePair<string, string>("__CALLBACKID", part));
            fields.Add(new KeyValuePair<string, string>("__CALLBACKPARAM", argument));
            var response = await Client.PostAsync(PageUrl, new FormUrlEncodedContent(fields));
            return await response.Content.ReadAsStringAsync();
        }
    }
}
