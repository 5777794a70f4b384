/*
 * Exposes a RoamingDB reference and an int-keyed scene dictionary through get-only properties; the
 * class itself never assigns the reference or adds entries.
 */
using System.Collections.Generic;





using UnityEngine;

using ICode;



public class SceneEntityMr : MonoBehaviour

{

    private RoamingDB _roamingDB;



    private Dictionary<int, bftourScene> _roamingDict = new Dictionary<int, bftourScene>();



    public RoamingDB roamingDB

    {

        get

        {

            return _roamingDB;

        }

    }



    public Dictionary<int, bftourScene> RoamingDict

    {

        get

        {

            return _roamingDict;

        }

    }

}
