/*
 * Captures the screen into a texture once rendering has finished and shows it as a sprite on the
 * scene object named "Snapshot_Image". TakeAPic starts the capture coroutine at full screen size.
 * The coroutine frees the previous texture and its sprite before storing the new one. ApplyShot
 * then builds a sprite covering the whole stored texture, with its pivot at the bottom-left
 * corner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SnapshotTestScript : MonoBehaviour {

    public Texture2D snapshot;

    public void TakeAPic()
    {
        StartCoroutine(TakeSnapshot(Screen.width, Screen.height));
    }

    public IEnumerator TakeSnapshot(int width, int height) {
        // wait for graphics to render
        yield return new WaitForEndOfFrame ();
        
        Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, /*mipmap:*/true);
        texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
        texture.Apply();
        // La capture précédente et son sprite sont libérés
        if (snapshot)
        {
            // The old sprite was built from the old texture in ApplyShot, so both are destroyed
            // together; this needs a "Snapshot_Image" object with an Image component in the scene.
            Destroy(GameObject.Find("Snapshot_Image").GetComponent<Image>().sprite);
            Destroy(snapshot);
        }
        snapshot = texture;
        
        if (snapshot)
        {
            ApplyShot();
        }
    }

    public void ApplyShot()
    {
        var newrect = new Rect(0,0,snapshot.width,snapshot.height);
        var itemtest = GameObject.Find("Snapshot_Image");
        var sprtest = Sprite.Create(snapshot,
            newrect,
            new Vector2(0f, 0f));
        itemtest.GetComponent<Image>().sprite = sprtest;
    }
}
