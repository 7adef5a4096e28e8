/*
 * Frame-by-frame image animation: it shows the images one at a time, every 1/frame seconds, then
 * destroys its own GameObject after the last one.
 */
using UnityEngine;
using UnityEngine.UI;


public class ImageAnim : MonoBehaviour
{
    public Image[] images;
    float time;
    int index;
    public float frame = 10;

    void Update()
    {
        // index starts at 0 and is incremented before use, so the first tick hides images[0] and
        // shows images[1]; with frame 10, each image stays 0.1 seconds.
        time -= Time.deltaTime;
        if (time < 0)
        {
            index ++;
            if (index == images.Length)
            {
                gameObject.SetActive(false);
                Destroy(gameObject);
                return;
            }
            else if(index>=1)
            {
                images[index - 1].gameObject.SetActive(false);
            }
            images[index].gameObject.SetActive(true);
            time = 1 / frame;
        }
    }
}
