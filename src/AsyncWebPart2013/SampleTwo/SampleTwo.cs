/*
 * A sample async web part whose callback waits eight seconds, then renders a fixed label inside a
 * span with class SampleTwo.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace AsyncWebPart2013.SampleTwo
{
    [ToolboxItemAttribute(false)]
    public class SampleTwo : AsyncWebPart.AsyncWebPartBase
    {
        private Label _lblTwo;

        protected override void CreateChildControls()
        {
            // Sets the class that Render adds to the placeholder div.
            CssClass = "SampleTwoWebPart";
        }

        protected override void RunProcesses()
        {
            Thread.Sleep(8000);

            // The label exists only after this method runs, so RenderAsync needs RunProcesses to
            // be called first.
            _lblTwo = new Label
            {
                Text = "Async Content Goes Here..."
            };
            Controls.Add(_lblTwo);
        }

        protected override void RenderAsync(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "SampleTwo");
            writer.RenderBeginTag(HtmlTextWriterTag.Span);
            _lblTwo.RenderControl(writer);
            writer.RenderEndTag();
        }
    }
}
