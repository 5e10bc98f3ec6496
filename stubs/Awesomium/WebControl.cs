// Stand-in for Awesomium's WebControl, an embedded web browser (a renderer), which no package
// registry serves. It only holds the address the windows give it and shows no page.
namespace Awesomium.Windows.Controls
{
    using System;
    using System.Windows.Controls;

    public class WebControl : Control
    {
        public Uri Source { get; set; }
    }
}
