// Stand-in for SharePoint's SPPageContentManager: SharePoint is the host and is not rebuilt here.
// Only the members that AsyncWebPartBase calls; each hands on to the page's ClientScriptManager.
using System;
using System.Web.UI;

namespace Microsoft.SharePoint.WebControls
{
    public static class SPPageContentManager
    {
        public static bool IsClientScriptBlockRegistered(Page page, Type type, string key)
        {
            return page.ClientScript.IsClientScriptBlockRegistered(type, key);
        }

        // The callers pass bare JavaScript, so the script tags are added here.
        public static void RegisterClientScriptBlock(Page page, Type type, string key, string script)
        {
            page.ClientScript.RegisterClientScriptBlock(type, key, script, true);
        }

        public static void RegisterStartupScript(Page page, Type type, string key, string script)
        {
            page.ClientScript.RegisterStartupScript(type, key, script, true);
        }
    }
}
