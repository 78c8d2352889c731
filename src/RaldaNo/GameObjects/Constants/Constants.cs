/*
 * Shared constants of the framework's game objects; the game defines none of its own.
 */
namespace RaldaNo.GameObjects.Constants
{
}
