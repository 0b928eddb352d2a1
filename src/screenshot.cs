using UnityEngine;

public class screenshot : MonoBehaviour
{
    int x = 0;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("n"))
        {
            screenShot();
        }
    }

    void screenShot()
    {
        // The second argument renders at twice the screen resolution. The counter starts at 0
        // every session, so earlier files get overwritten.
        ScreenCapture.CaptureScreenshot("ss/Screenshot" + x + ".jpg", 2);
        x++;
    }
}
