/*
 * Maps the tour XML onto plain classes with XmlSerializer and offers lookups into the result.
 * xmlFilePath is static and shared, so it must be set before SerializerBftour opens the file. The
 * root bftour holds repeated include and scene elements, a style and several attributes, and each
 * scene holds an image and repeated hotspot elements. The Get methods search a bftour that has
 * already been deserialized and return the first element whose name matches, or null.
 */
namespace xmlc
{
using UnityEngine;
using System.Xml.Serialization;
using System.IO;
using System.Xml;
using System.Linq;
using System;

    public class XMLClass : MonoBehaviour {
        /// <summary>
        /// Static, so every XMLClass reads the same file; Unity does not serialize static fields,
        /// so the attribute changes nothing in the Inspector.
        /// </summary>
        [HideInInspector]
        public static string xmlFilePath = string.Empty;

        public bftour _Bftour;

        /// <summary>
        /// Reads the whole document at once; a missing file throws FileNotFoundException and
        /// malformed XML makes Deserialize throw InvalidOperationException, and neither is caught
        /// here.
        /// </summary>
        public bftour SerializerBftour()
        {
            bftour mbftour = null;
            //1， 初始化XmlSerializer这个类对象 
            XmlSerializer xs = new XmlSerializer(typeof(bftour));

            //打开获取文件xml流 
            using (FileStream fs = new FileStream(xmlFilePath, FileMode.Open, FileAccess.Read))
            {
                //创建一个XmlReader对象 
                using (XmlReader reader = XmlReader.Create(fs))
                {
                    // The using blocks close the reader and the stream even when deserializing
                    // throws.
                    mbftour = (bftour)xs.Deserialize(reader);
                }
            }
            return mbftour;
        }

        public bftourInclude GetSInclude(bftour m_bftour,string makeName)
        {
            //Linq
            if (m_bftour != null)
            {

                // ?? covers a null include array, e.g. a document with no include elements; ==
                // compares names by ordinal and is case-sensitive, so "Hall" does not match
                // "hall".
                var res = (from pet in m_bftour.include ?? new bftourInclude[0] where pet.name == makeName select pet).FirstOrDefault();
                if (res != null)
                {
                    return res;
                }
            }
            return null;
        }

        public bftourScene GetSence(bftour m_bftour,string makeName)
        {
            //Linq
            if (m_bftour != null)
            {

                // Same search over the scene elements; when two scenes share a name, the first in
                // document order wins.
                var res = (from pet in m_bftour.scene ?? new bftourScene[0] where pet.name == makeName select pet).FirstOrDefault();
                if (res != null)
                {
                    return res;
                }
            }
            return null;
        }

        public bftourInclude GetSceneHotspot(bftour m_bftour, string makeName)
        {
            //Linq
            if (m_bftour != null)
            {

                var res = (from pet in m_bftour.include ?? new bftourInclude[0] where pet.name == makeName select pet).FirstOrDefault();
                if (res != null)
                {
                    return res;
                }
            }
            return null;
        }

    }

    /// <summary>
    /// XmlRoot with an empty namespace means the document element must be &lt;bftour&gt; with no
    /// namespace.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class bftour
    {
        /// <summary>
        /// XmlElement on an array makes each &lt;include&gt; child one item directly, with no
        /// wrapping element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("include")]
        public bftourInclude[] include;

        /// <summary>
        /// With no attribute this maps to a child element named style.
        /// </summary>
        public bftourStyle style;

        [System.Xml.Serialization.XmlElementAttribute("scene")]
        public bftourScene[] scene;

        /// <summary>
        /// version must be an integer from 0 to 255, or deserialization fails.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public byte version;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string title;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string onstart;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string id;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string size;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string is_payment;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string payment;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string logourl;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bigimages;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string describe;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type;
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class bftourInclude
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name;
    }

    /// <summary>
    /// All style values stay as strings, so numbers such as width or alpha are not checked when
    /// read.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class bftourStyle
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string width;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string height;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string fontsize;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bold;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string align;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string url;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string bgcolor;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string alpha;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string coordinate;
    }

    /// <summary>
    /// One &lt;scene&gt;; name is the key that GetSence matches, and view is kept as unparsed text.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class bftourScene
    {
        /// <summary>
        /// Child element image; null when it is absent.
        /// </summary>
        public bftourSceneImage image;

        /// <summary>
        /// Each &lt;hotspot&gt; child becomes one item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("hotspot")]
        public bftourSceneHotspot[] hotspot;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string title;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string onstart;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string thumburl;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string view;
    }

    /// <summary>
    /// image may hold a cube or a sphere child element, and either may be absent; type is an
    /// attribute of image.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class bftourSceneImage
    {
        public bftourSceneImageCube cube;

        public bftourSceneImageSphere sphere;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string type;
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class bftourSceneImageCube
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string url;
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class bftourSceneImageSphere
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string url;
    }

    /// <summary>
    /// position, onclick and onhover stay as raw text for the caller to interpret.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class bftourSceneHotspot
    {
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string name;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string position;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string url;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string hoverurl;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string onclick;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string onhover;
    }
}
