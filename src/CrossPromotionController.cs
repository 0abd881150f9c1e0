using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class CrossPromotionController : MonoBehaviour {

    public Image promotionImage;
    private Texture2D tex;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetImage(string imagePath) {
        // Read or decode failures are only logged, and the popup keeps its current sprite.
        try {
            byte[] data = File.ReadAllBytes(imagePath);
            // The 4x4 size is replaced by the image's own size when LoadImage succeeds.
            tex = new Texture2D(4,4,TextureFormat.RGBA32,false);
            tex.LoadImage(data);
			promotionImage.sprite = Sprite.Create(tex, new Rect(0f,0f,tex.width, tex.height), new Vector2(0.5f, 0.5f));
		}
		catch(Exception e){
			Debug.Log(e);
		}
    }

	// The texture made at runtime goes with the popup.
	void OnDestroy () {
		Destroy (tex);
	}

	public void OnCloseButtonClicked() {
		Destroy (gameObject);
    }

    public void OnImageClicked() {
        // Destroy takes effect at the end of the frame, so the store call below still runs.
        OnCloseButtonClicked();
		NativeBridge.instance.OpenAppInStore("com.welvefen.numberpuzzle");
    }
}
