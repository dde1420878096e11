/*
 * Plays the win result animation. Init hides the crown and the two leaves and sets their starting
 * pose. The run coroutine must start after Init; it fades the crown in while raising it, swings
 * the leaves from 30 degrees to level as they fade in, and then plays two particle systems a tenth
 * of a second apart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ResultWinShowScript : MonoBehaviour
{
    public Image leaveLeft;
    public Image leaveRight;
    public Image crown;
    public ParticleSystem ps1;
    public ParticleSystem ps2;
    public void Init()
    {        
        leaveLeft.Hide();
        leaveRight.Hide();
        crown.Hide();
        crown.transform.localPosition = new Vector3(0, 693);
        leaveLeft.transform.localRotation = Quaternion.Euler(0, 0, 30);
        leaveRight.transform.localRotation = Quaternion.Euler(0, 0, -30);
    }

    public IEnumerator run()
    {
        crown.Show(1, 0, 1);
        LeanTween.moveLocalY(crown.gameObject, 830, 1);
        yield return new WaitForSeconds(0.25f);
        // Over one second, the left leaf goes from 30 to 0 degrees and the right leaf mirrors it
        // from -30 to 0.
        LeanTween.value(30, 0, 1).setOnUpdate((float val) =>
        {
            leaveLeft.transform.localRotation = Quaternion.Euler(0, 0, val);
            leaveRight.transform.localRotation = Quaternion.Euler(0, 0, -val);
        });
        leaveLeft.Show(1, 0, 1);
        leaveRight.Show(1, 0, 1);
        yield return new WaitForSeconds(0.75f);
        ps1.Play();
        yield return new WaitForSeconds(0.1f);
        ps2.Play();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
