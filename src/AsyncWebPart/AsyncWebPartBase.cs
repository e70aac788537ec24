/*
 * Shows a loading image first, then fetches the web part's real markup through an ASP.NET client
 * callback. OnLoad registers a script that starts the callback when the body loads, and a handler
 * that puts the reply into the part's div. Render writes that div with the wait image. On the
 * callback, RaiseCallbackEvent runs the subclass's RunProcesses and then RenderAsync, and keeps
 * the markup in _asyncContent for GetCallbackResult.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint.WebControls;
using System.ComponentModel;
using System.IO;

namespace AsyncWebPart
{
    [ToolboxItem(false)]
    public abstract class AsyncWebPartBase : WebPart, ICallbackEventHandler
    {
        /// <summary>
        /// Element id shared by the div, the client fill function's name and the script keys. It is
        /// set in OnLoad, so Render relies on OnLoad having run first.
        /// </summary>
        private string _id;
        private string _asyncContent;
        private string _waitImageUrl = "/_layouts/15/IMAGES/gears_anv4.gif";

        /// <summary>
        /// Does the slow work during the callback. It runs before RenderAsync, so controls it
        /// creates exist when RenderAsync writes them.
        /// </summary>
        protected abstract void RunProcesses();

        protected abstract void RenderAsync(HtmlTextWriter writer);

        //Gear image url
        public string WaitImageUrl
        {
            get { return _waitImageUrl; }
            set { _waitImageUrl = value; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // With ID "wp1" this gives "wp1_itemsdata", the function "fillwp1_itemsdata" and the
            // key "contentloaderwp1_itemsdata"; ID is pasted into a script function name.
            _id = ID + "_itemsdata";
            var cbReference = Page.ClientScript.GetCallbackEventReference(this, "'getcontent'", "fill" + _id, _id, true);
            var cbScript = "function fill" + _id
                + "(arg, ctx) { \n\r var content = document.getElementById('" + _id + "');\n\r content.innerHTML = arg;\n\r }";
            // The check keeps the fill function from being registered twice under the same key.
            if (!SPPageContentManager.IsClientScriptBlockRegistered(Page, GetType(), "contentloader" + _id))
                SPPageContentManager.RegisterClientScriptBlock(Page, GetType(), "contentloader" + _id, cbScript);
            SPPageContentManager.RegisterStartupScript(Page, GetType(), "myloader" + _id,
                "_spBodyOnLoadFunctions.push(function() {" + cbReference + "});");
        }
        /// <summary>
        /// Sealed so the page always gets the placeholder first; subclass output reaches the
        /// browser only through RenderAsync.
        /// </summary>
        protected sealed override void Render(HtmlTextWriter writer)
        {
            if (!string.IsNullOrEmpty(CssClass))
                writer.AddAttribute(HtmlTextWriterAttribute.Class, CssClass);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, _id);
            writer.RenderBeginTag(HtmlTextWriterTag.Div);
            writer.AddAttribute(HtmlTextWriterAttribute.Alt, "Loading...");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, _waitImageUrl);
            writer.RenderBeginTag(HtmlTextWriterTag.Img);
            writer.RenderEndTag();
            writer.RenderEndTag();
        }

        public void RaiseCallbackEvent(string eventArgument)
        {
            switch (eventArgument)
            {
                // Any other argument leaves _asyncContent unchanged, so GetCallbackResult returns
                // its earlier value, null at first.
                case "getcontent":
                    using (var stringWriter = new StringWriter())
                    {
                        using (var htmlWriter = new HtmlTextWriter(stringWriter))
                        {
                            EnsureChildControls();
                            RunProcesses();
                            RenderAsync(htmlWriter);
                            _asyncContent = stringWriter.ToString();
                        }
                    }
                    break;

            }
        }

        public string GetCallbackResult()
        {
            return _asyncContent;
        }
    }
}
