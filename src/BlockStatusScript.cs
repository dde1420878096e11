/*
 * A status panel for a block that shows HP, shield, attack and buffs. Init hides shield and HP for
 * blocks that are not enemies, and it always hides attack. The setters write numbers, and
 * SetShieldNum also shows the shield only while the value is positive.
 */
using UnityEngine;
using Assets.Script.Common;
using UnityEngine.UI;
using Assets.Script.Buff;

public class BlockStatusScript : MonoBehaviour
{
    [SerializeField] Text hpnum;
    [SerializeField] Text shieldnum;
    [SerializeField] GameObject shield;
    [SerializeField] Text attacknum;
    [SerializeField] GameObject buffcontainer;

    [SerializeField] GameObject hp;
    [SerializeField] GameObject attack;
    public void Init(BaseBlock block)
    {
        if (block.MainType != BlockType.Enemy)
        {
            shield.SetActive(false);
            hp.SetActive(false);
        }
        attack.SetActive(false);
    }

    public void SetHpNum(int num)
    {
        hpnum.text = num.ToString();
    }

    public void SetShieldNum(int num)
    {
        // A value of zero or less hides the shield icon, but the text is still updated.
        if (num>0)
        {
            shield.gameObject.SetActive(true);
        }
        else
        {
            shield.gameObject.SetActive(false);
        }
        shieldnum.text = num.ToString();
    }

    public void SetAttack(int num)
    {
        attacknum.text = num.ToString();
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
    }

    public void AddBuff(BuffBase buff)
    {
        buff.transform.SetParent(buffcontainer.transform);
        buff.transform.localScale = Vector3.one;
    }
    
    public void HideBuff()
    {
        // Scaling the container to zero hides the buffs without deactivating them.
        buffcontainer.transform.localScale = Vector3.zero;
    }
}
