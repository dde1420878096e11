/*
 * Draws a beam between two points. Init places the start and end objects facing each other and
 * sets a two-point line whose texture repeats along its length. DestorySelf then tweens the line
 * width from 9 down to 1 over 0.1 s before it destroys the object.
 */
using UnityEngine;

public class FireBeamEffectManager : MonoBehaviour
{
    [SerializeField] GameObject StartPoint;
    [SerializeField] GameObject EndPoint;
    [SerializeField] GameObject Beam;
    LineRenderer line;
    public float textureLengthScale = 3;
    public void Init(Vector2 startpos, Vector2 endpos)
    {
        StartPoint.transform.position = startpos;
        EndPoint.transform.position = endpos;

        StartPoint.transform.LookAt(EndPoint.transform.position);
        EndPoint.transform.LookAt(StartPoint.transform.position);

        // Init must run before DestorySelf, which reads line.
        line = Beam.GetComponent<LineRenderer>();
        line.positionCount = 2;
        line.SetPosition(0, startpos);
        line.SetPosition(1, endpos);
        float distance = Vector3.Distance(startpos, endpos);
        // Tiling grows with length, so the texture is not stretched; a 6-unit beam with scale 3
        // repeats it twice. The change goes to the shared material, so other renderers using that
        // material get the same tiling.
        line.sharedMaterial.mainTextureScale = new Vector2(distance / textureLengthScale, 1);
    }

    public void DestorySelf()
    {
        LeanTween.value(gameObject, 9, 1, 0.1f).setOnUpdate(val =>
        {
            line.endWidth = val;
            line.startWidth = val;
        }).setOnComplete(() =>
        {
            DestroyObject(gameObject);
        });
    }
    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
}
