using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Utility
{
    /// <summary>
    /// Saves what a camera sees as a new picture of the gallery.
    /// </summary>
    public static class GallerySaver
    {
        public static void TakeShot(Camera camera, RawImage preview, List<CapturedImage> pics)
        {
            RenderTexture shot = new RenderTexture(camera.pixelWidth, camera.pixelHeight, 24);
            camera.targetTexture = shot;
            camera.Render();
            camera.targetTexture = null;
            shot.name = "Selfie_" + (pics.Count + 1);
            preview.texture = shot;
            preview.gameObject.SetActive(true);
            pics.Add(new CapturedImage(shot.name, shot));
        }
    }
}
