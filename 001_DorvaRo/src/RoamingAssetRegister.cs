/*
 * Holds one public Material reference, set in the inspector or by other code.
 */
using UnityEngine;

public class RoamingAssetRegister:MonoBehaviour

{

    //天空盒材质球

    public Material m_EnvironmentMat;



}
