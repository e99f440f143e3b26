// Stand-in for the maker's shared library (Lanroro): resource loading. The data ships plain here,
// so an "encrypted" resource is read as it is: the text of the TextAsset, through JsonUtility.
using UnityEngine;

namespace Lanroro
{
    public static class FileManager
    {
        public static T LoadEncryptResourceObject<T>(string name)
        {
            TextAsset asset = Resources.Load<TextAsset>(name);
            return JsonUtility.FromJson<T>(asset.text);
        }
    }
}
