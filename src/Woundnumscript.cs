/*
 * Pops up a damage number near a block. It appears at a random offset above the block, grows from
 * 0.5 to 1.2 and then settles at 1. After a one-second pause it fades while growing to 1.5.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Script.Common;
public class WoundNumScript : MonoBehaviour {
	private Text text;
	public void Init(BaseBlock block, int damage)
	{
		float x = Random.Range (-0.5f, 0.5f);
		float y = Random.Range (1f, 2f);
		transform.position = block.transform.position + new Vector3 (x, y);
		text = GetComponent<Text> ();
		text.text = damage.ToString ();
		// Player blocks show yellow numbers; other blocks keep the Text's own colour.
		if (block.MainType == BlockType.Player) {
			text.color = new Color (1, 1, 0, 1);
		}
		RectTransform rect = GetComponent<RectTransform> ();
		LeanTween.alphaText (rect, 0, 0);
		LeanTween.scale (this.gameObject, new Vector3 (0.5f, 0.5f, 1), 0f);
		LeanTween.alphaText (rect, 1, 0.05f); 
		LeanTween.scale (this.gameObject, new Vector3 (1.2f, 1.2f, 1), 0.05f).setOnComplete(()=>{
			LeanTween.scale (this.gameObject, new Vector3 (1, 1, 1), 0.1f).setOnComplete(()=>{
				LeanTween.alphaText (rect, 0, 0.5f).setDelay(1);
				LeanTween.scale (this.gameObject, new Vector3 (1.5f, 1.5f, 1), 1).setDelay(1);
				// The destroy is scheduled when the settle step ends.
				Destroy (this.gameObject,1f);
			});
		});
	}
    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
