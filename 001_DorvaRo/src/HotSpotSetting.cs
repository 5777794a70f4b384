/*
 * Controls one hotspot marker. It swaps the material texture between the normal and hover images,
 * places and names the marker in the scene, switches a scrolling shader speed, and can destroy
 * every object tagged HotSpot. The renderer is cached in Awake, so the texture setters must run
 * after that; SharderSetting looks the renderer up again itself. m_NextSenceId is the scene id
 * that RoamLoadSceneAction reads when the hotspot is chosen.
 */
using UnityEngine;

public class HotSpotSetting : MonoBehaviour {
    Renderer render;
    public Texture m_HotSpotHover;
    public Texture m_HotSpotNormal;
    public string m_ShowText;
    public int m_NextSenceId;

    private void Awake()
    {
        render = GetComponent<Renderer>();

    }

    public void SetHotSpotTexture(Texture m_Pic)
    {
        render.material.mainTexture = m_Pic;
    }

    public void SetHotSpotNormalTexture()
    {
        // Leaves the current texture in place when no normal image is assigned.
        if (m_HotSpotNormal != null) { render.material.mainTexture = m_HotSpotNormal; }
    }

    public void SetHotSpotHoverTexture()
    {
        if (m_HotSpotHover != null) { render.material.mainTexture = m_HotSpotHover; }
    }

    public void DistoryHotSpot()
    {
        GameObject[] allObjects = GameObject.FindGameObjectsWithTag("HotSpot");
        for (int i = 0; i < allObjects.Length; i++)
        {
            Destroy(allObjects[i]);
        }
    }

    public void InstantialToScene(Vector3 m_position, Vector3 m_rotationEuler, string m_hotSpotName)
    {
        transform.position = m_position;
        transform.eulerAngles = m_rotationEuler;
        if (m_hotSpotName != string.Empty)
        {
            this.transform.name = m_hotSpotName;
        }
    }

    public void SharderSetting(bool Flash)
    {
        if (Flash)
        {
            GetComponent<Renderer>().material.SetFloat( "_uvaddspeed",1);
        }
        else
        {
            GetComponent<Renderer>().material.SetFloat("_uvaddspeed", 0.001f);
        }
    }
}
