/*
 * Defines a ScriptableObject asset type for game items; the shown Start and Update bodies are
 * empty.
 */
namespace RaldaNo.GameStructure.GameItems.ObjectModel
{
    using UnityEngine;

    public class GameItem : ScriptableObject
    {
        void Start()
        {
        }//--------------------------------------------------------------------------------------

        
        void Update()
        {
        }//--------------------------------------------------------------------------------------
    }
}
