/*
 * Reads Application.unityVersion once, in the constructor, and splits it on dots into numeric
 * Major, Minor and Revision plus trailing Build text; parts that are missing keep 0 and "unknown".
 */
using System;
using UnityEngine;

public class UnityVersion
{   
    public string Full { get; private set;}
    
    public int Major { get; private set;}
    
    public int Minor { get; private set;}
    
    public int Revision { get; private set;}
    
    public string Build { get; private set;}

    public UnityVersion()
    {	
        parse();
    }

    private void parse()
    {
        Full = Application.unityVersion;

        Major = 0;
        Minor = 0;
        Revision = 0;
        Build = "unknown";

        String[] versionParts = Full.Split('.');

        int i = 0;

        if (versionParts.Length > 0)
        {
            // TryParse leaves 0 in i on failure, so a non-numeric part gives 0 instead of
            // throwing.
            int.TryParse(versionParts[0], out i);
            Major = i;
        }

        if (versionParts.Length > 1)
        {
            int.TryParse(versionParts[1], out i);
            Minor = i;
        }

        if (versionParts.Length > 2)
        {
            string revisionString = string.Empty;
            string buildString = string.Empty;
        
            bool revisionMode = true;
        
            // Digits before the first non-digit form Revision, and that character and all after
            // it, digits included, form Build, so "3p1" gives 3 and "p1".
            foreach (char c in versionParts[2])
            {
                if (revisionMode)
                {
                    if (c >= '0' && c <= '9')
                    {
                        revisionString += c;
                    }
                    else
                    {
                        revisionMode = false;
                    }
                }
            
                if (! revisionMode)
                {
                    buildString += c;
                }
            }            			
        
            int.TryParse(revisionString, out i);
            Revision = i;
            // With a third part present, Build is overwritten even when empty, so "5.6.3" leaves
            // Build empty rather than "unknown".
            Build = buildString;
        }     
    }
}
