/*
 * Root router component. It scans the application assembly for routable components and, when a URL
 * matches, renders the matched page through RouteView with MainLayout as the default layout.
 */
using Admin.Components.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using RouteData = Microsoft.AspNetCore.Components.RouteData;

namespace Admin.Components
{
    public class Routes : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Router>(0);
            builder.AddComponentParameter(1, "AppAssembly", typeof(Program).Assembly);
            // The explicit RenderFragment<RouteData> cast is needed because AddComponentParameter
            // takes an object, and a bare lambda has no type.
            builder.AddComponentParameter(2, "Found", (RenderFragment<RouteData>)(routeData => routeBuilder =>
            {
                routeBuilder.OpenComponent<RouteView>(3);
                routeBuilder.AddComponentParameter(4, "RouteData", routeData);
                routeBuilder.AddComponentParameter(5, "DefaultLayout", typeof(MainLayout));
                routeBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
