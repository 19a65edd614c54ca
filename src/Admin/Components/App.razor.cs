/*
 * Builds the root HTML page by hand: a Vietnamese-language html element whose head carries
 * charset, viewport and base href markup plus a HeadOutlet, and whose body holds the Routes
 * component followed by the blazor.web.js script. HeadOutlet and Routes both get InteractiveServer
 * render mode, so head content and the routed pages run interactively over a server connection.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Admin.Components
{
    public class App : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<!DOCTYPE html>\r\n");
            builder.OpenElement(1, "html");
            builder.AddAttribute(2, "lang", "vi");
            builder.OpenElement(3, "head");
            builder.AddMarkupContent(4, "<meta charset=\"utf-8\">\r\n<meta name=\"viewport\" content=\"width=device-width, initial-scale=1.0\">\r\n<base href=\"/\">\r\n");
            builder.OpenComponent<HeadOutlet>(5);
            builder.AddComponentRenderMode(RenderMode.InteractiveServer);
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(6, "body");
            builder.OpenComponent<Routes>(7);
            builder.AddComponentRenderMode(RenderMode.InteractiveServer);
            builder.CloseComponent();
            builder.AddMarkupContent(8, "\r\n<script src=\"_framework/blazor.web.js\"></script>");
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
