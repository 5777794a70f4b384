/*
 * On Start, points the shared XML path at tourconf.xml in streaming assets and deserializes that
 * file into m_bftour.
 */
using UnityEngine;

public class xmlDeserializeToClass : MonoBehaviour
{
   
    xmlc.XMLClass m_xml = new  xmlc.XMLClass();
    public xmlc.bftour m_bftour = new xmlc.bftour();


    // Use this for initialization
    void Start () {

        xmlc.XMLClass.xmlFilePath = Application.streamingAssetsPath + "/tourconf.xml";
        m_bftour = m_xml.SerializerBftour();
	}

    public static void xmlDeserialize()
    {
    }
}
