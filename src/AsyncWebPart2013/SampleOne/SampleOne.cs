/*
 * A sample async web part whose callback waits four seconds, then renders a fixed label inside a
 * span with class SampleOne.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace AsyncWebPart2013.SampleOne
{
    [ToolboxItemAttribute(false)]
    public class SampleOne : AsyncWebPart.AsyncWebPartBase
    {
        private Label _lblOne;

        protected override void CreateChildControls()
        {
            // Sets the class that Render adds to the placeholder div.
            CssClass = "SampleOneWebPart";
        }

        protected override void RunProcesses()
        {
            Thread.Sleep(4000);

            // The label exists only after this method runs, so RenderAsync needs RunProcesses to
            // be called first.
            _lblOne = new Label
            {
                Text = "Async Content Goes Here..."
            };
            Controls.Add(_lblOne);
        }

        protected override void RenderAsync(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "SampleOne");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            _lblOne.RenderControl(writer);
            writer.RenderEndTag();
        }
    }
}
