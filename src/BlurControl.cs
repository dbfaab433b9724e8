/*
 * Lets the player raise or lower a blur strength on this object's material with the Up and Down
 * buttons, keeps it between 0 and 20, and prints the current value on screen.
 */
using UnityEngine;

public class BlurControl : MonoBehaviour
{
    float value;
    void Start()
    {
        value = 0;
        this.transform.renderer.material.SetFloat( "_blurSizeXY", value );
    }

    // Update is called once per frame
    void Update()
    {

        if( Input.GetButton( "Up" ) )
        {
            // The value grows by elapsed seconds, so holding Up from 0 reaches the cap of 20 after
            // 20 seconds.
            value += Time.deltaTime;
            if( value > 20 ) value = 20;
            this.transform.renderer.material.SetFloat( "_blurSizeXY", value );
        }
        else if( Input.GetButton( "Down" ) )
        {
            value -= Time.deltaTime;
            value = value % 20;
            if( value < 0 ) value = 0;
            this.transform.renderer.material.SetFloat( "_blurSizeXY", value );
        }
    }
    
    void OnGUI()
    {
        // debug the blur factor
        GUI.TextArea( new Rect( 10, 10, 200, 50 ), "Press the 'Up' and 'Down' arrows " +
            "\nto interact with the blur plane" +
            "\nCurrent value: " + value
            );
    }
}
