// Stands in for the NativeShare plug-in: there is no share sheet here, so it logs what it
// would hand to one: the text, and the image path with whether that file exists.
using System.IO;
using UnityEngine;

public class NativeShare : MonoBehaviour
{
    public void Share(string text, string imagePath, string url, string subject)
    {
        Debug.Log("share: " + text + " | image: " + imagePath + (File.Exists(imagePath) ? " (exists)" : " (missing)"));
    }
}
