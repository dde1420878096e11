/*
 * Plays the lose result animation. Init sets the skull material's destroyer shader value to 1 and
 * hides the three arrows at their starting spots. The run coroutine sweeps that value from 1 to 0
 * over a second while the arrows fade in one after another. Each arrow moves to its final spot
 * with an ease-in curve.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ReultLoseShowScript : MonoBehaviour
{
    public Image skull;
    public Image arrow1;
    public Image arrow2;
    public Image arrow3;
    Material ShowObjectMaterial;
    /// <summary>
    /// Caches the shader property ID once per instance so SetFloat skips a string lookup on every
    /// tween update.
    /// </summary>
    private int SpriteDestroyValue = Shader.PropertyToID("_Destroyer_Value_1");
    public void Init()
    {
        ShowObjectMaterial = skull.material;
        ShowObjectMaterial.SetFloat(SpriteDestroyValue, 1f);
        arrow1.Hide();
        arrow1.transform.localPosition = new Vector3(-320, 659);
        arrow2.Hide();
        arrow2.transform.localPosition = new Vector3(-240, 750);
        arrow3.Hide();
        arrow3.transform.localPosition = new Vector3(250, 690);
    }

    public IEnumerator run()
    {
        LeanTween.value(this.gameObject,1f,0f,1f).
            setOnUpdate((float val)=> {
                ShowObjectMaterial.SetFloat(SpriteDestroyValue, val);
            });
        yield return new WaitForSeconds(0.25f);
        arrow2.Show(0.5f, 0, 1);
        LeanTween.moveLocal(arrow2.gameObject, new Vector3(-220,720), 0.5f).setEaseInCirc();
        // Arrow 2 starts first, then arrows 1 and 3 follow 0.1 s apart.
        yield return new WaitForSeconds(0.1f);
        arrow1.Show(0.5f, 0, 1);
        LeanTween.moveLocal(arrow1.gameObject, new Vector3(-283, 659), 0.5f).setEaseInCirc();
        yield return new WaitForSeconds(0.1f);
        arrow3.Show(0.5f, 0, 1);
        LeanTween.moveLocal(arrow3.gameObject, new Vector3(220, 670), 0.5f).setEaseInCirc();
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
