using UnityEngine;

public class LiquidLevelMeter_GUI : MonoBehaviour
{
    public GameObject water_img;

    [Tooltip("negative number from localposition")]
    public float bottom_y_pos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    /// <summary>
    /// Scales the level image by ratio and moves it down by (1 - ratio) * bottom_y_pos so it stays
    /// anchored at the bottom; ratio 0.5 shifts it by half of bottom_y_pos.
    /// </summary>
    public void setFillRatio(float ratio)
    {
        water_img.transform.localScale = new Vector3(1, ratio, 1);
        water_img.transform.localPosition = new Vector3(0,(1-ratio)*bottom_y_pos,0);
    }
}
