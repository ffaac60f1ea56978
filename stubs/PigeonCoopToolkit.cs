// Stand-in for the PigeonCoopToolkit trail effects: only the empty namespace that UI003-UI007 name in their using lines.
namespace PigeonCoopToolkit.Effects.Trails
{
}
