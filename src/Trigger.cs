/*
 * Tracks a fixed number of one-shot flags under a string key, which is a new GUID when none is
 * given. Triggering sets one flag, Triggered reads flag 0 and TriggeredCount counts the set flags.
 * An index outside 0 to triggerNum - 1 throws, and so does Triggered when triggerNum is 0.
 */
using System.Linq;

public class Trigger
{
    public Trigger(int triggerNum = 1, string key = null)
    {
        if (key == null)
        {
            key = System.Guid.NewGuid().ToString();
        }
        this.key = key;

        TriggeredList = new bool[triggerNum];
        for (int i = 0; i < TriggeredList.Length; i++)
        {
            TriggeredList[i] = false;
        }
    }

    public string key { get; private set; }
    public bool[] TriggeredList { get; private set; }

    public bool Triggered
    {
        get
        {
            return TriggeredList[0];
        }
    }
    public int TriggeredCount
    {
        get
        {
            return TriggeredList.Count((t) => t == true);
        }
    }
    public void Triggering(int triggerindex = 0)
    {
        TriggeredList[triggerindex] = true;
    }
}
