/*
 * Stand-in for the in-app purchase plug-in's namespace, which MainMenuUIController imports and
 * nothing calls.
 */
namespace SA.CrossPlatform.InApp
{
}
