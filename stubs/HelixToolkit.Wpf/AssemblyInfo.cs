// Stand-in for HelixToolkit.Wpf (3D renderer, not served): the XAML namespace the product's XAML uses.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://helix-toolkit.org/wpf", "HelixToolkit.Wpf")]
[assembly: XmlnsPrefix("http://helix-toolkit.org/wpf", "helix")]
