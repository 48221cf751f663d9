/*
 * While the left mouse button is held, casts a ray from the screen centre each frame. A hit object
 * that has a Renderer gets its material switched to the Standard shader in premultiplied
 * transparent mode and is recorded in a list. A frame with no hit turns every recorded material
 * back to opaque blending. 累计排序 separately arranges objects under T in rings around it.
 */
using System.Collections.Generic;
using UnityEngine;

public class test : MonoBehaviour
{
    public GameObject T;
    private float LastTime;
    public List<GameObject> list = new List<GameObject>();
    public GameObject Child;
    public int count = 0;

    /// <summary>
    /// Layout state for 累计排序: index within the current ring, angle step, ring number and cumulative
    /// angle.
    /// </summary>
    public struct Sequence
    {
        public int CurIndex;
        public float Coner;
        public int Cengshu;
        public float LastConer;
    }
    public Sequence Sque;


    // Use this for initialization
    void Start()
    {
        Sque = new Sequence()
        {
            CurIndex = 0,
            Coner = 30,
            Cengshu = 0,
            LastConer = 0
        };

    }

    // Update is called once per frame
    void Update()
    {
        

        if (Input.GetMouseButton(0))
        {
            Check();
        }

    }

    public void 累计排序(GameObject cf)
    {
        Sque.CurIndex++;
        cf.transform.SetParent(T.transform);
        // Each ring sits 2 units further out along local z than the one before.
        cf.transform.localPosition = new Vector3(0, 0, (Sque.Cengshu+1) * 2.0f);
        cf.transform.RotateAround(T.transform.position, Vector3.up, Sque.LastConer + Sque.Coner);
        Sque.LastConer += Sque.Coner;
        // Closes a ring when its objects span 360 degrees. With a 30-degree step, 12 objects fill
        // ring 0; since 0 % 3 == 0 the step halves to 15, so ring 1 holds 24, and the step next
        // halves after ring 3.
        if (Sque.CurIndex * Sque.Coner >= 360)
        {
            if (Sque.Cengshu % 3 == 0)
                Sque.Coner = Sque.Coner * 0.5f;
            Sque.CurIndex = 0;
            Sque.Cengshu++;
        }

    }

    public void Check()
    {
        // The ray goes through the screen centre, not the cursor; the button only gates when the
        // check runs.
        Ray ray = Camera.main.ScreenPointToRay(new Vector2(Screen.width / 2, Screen.height / 2));
        Debug.DrawRay(ray.origin, ray.direction, Color.red, 2.0f);
        RaycastHit hitInfo;
        if (Physics.Raycast(ray, out hitInfo))
        {
            // A collider without a Renderer has nothing to turn transparent.
            Renderer renderer = hitInfo.transform.gameObject.GetComponent<Renderer>();
            if (renderer == null)
                return;
            if (!list.Contains(hitInfo.transform.gameObject))
                list.Add(hitInfo.transform.gameObject);
            // Renderer.material gives this renderer its own material instance, so other objects
            // sharing the asset are untouched.
            Material m = renderer.material;
            // The blend and keyword settings below are Standard shader properties, hence the
            // switch.
            m.shader = Shader.Find("Standard");
            Transparent(m);
        }
        else
        {
            for(int i = 0; i < list.Count; i++)
            {
                Opaque(list[i].GetComponent<Renderer>().material);
            }

        }
    }

    /// <summary> 
    /// 设置为非透明模式 
    /// </summary> 
    /// <param name="m">材质球</param> 
    public void Opaque(Material m)
    {
        m.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
        m.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.Zero);
        m.SetInt("_ZWrite", 1);
        m.DisableKeyword("_ALPHATEST_ON");
        m.DisableKeyword("_ALPHABLEND_ON");
        m.DisableKeyword("_ALPHAPREMULTIPLY_ON");
        // -1 falls back to the shader's own render queue.
        m.renderQueue = -1;
    }

    /// <summary> 
    /// 设置为透明模式 
    /// </summary> 
    /// <param name="m">材质球</param> 
    public void Transparent(Material m)
    {
        m.SetInt("_SrcBlend", (int)UnityEngine.Rendering.BlendMode.One);
        m.SetInt("_DstBlend", (int)UnityEngine.Rendering.BlendMode.OneMinusSrcAlpha);
        // Transparent surfaces stop writing depth so objects behind them still draw; queue 3000
        // renders them after opaque geometry.
        m.SetInt("_ZWrite", 0);
        m.DisableKeyword("_ALPHATEST_ON");
        m.DisableKeyword("_ALPHABLEND_ON");
        m.EnableKeyword("_ALPHAPREMULTIPLY_ON");
        m.renderQueue = 3000;
    }
}
