/*
 * On Awake, cuts the download URL down to its last path segment, strips every ".zip" from it and
 * logs the result.
 */
using System;





using UnityEngine;



public class RoamTest : MonoBehaviour

{

    private string download_url ="http://dl.tours.example/manyou/tour123.zip";



    public void Awake()

    {

        string[] strs = download_url.Split('/');

        download_url = strs[strs.Length - 1].ToString();

        download_url = download_url.Replace(".zip", string.Empty);

        Debug.Log(download_url);

    }



}
