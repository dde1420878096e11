/*
 * Lets a collider hit find the block it belongs to.
 */
using UnityEngine;

public class BattleControllerScript : MonoBehaviour
{
    public BaseBlock Parent { get; private set; }

    public void Init(BaseBlock block)
    {
        Parent = block;
    }

}
