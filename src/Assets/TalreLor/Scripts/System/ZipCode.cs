/*
 * Start splices a quoted copy of x into itself, adds quote and backslash sequences at fixed
 * character offsets, and then logs the result.
 */
using UnityEngine;

public class ZipCode : MonoBehaviour
{
    string x = "using System.Collections;using System.Collections.Generic;using UnityEngine;public class ZipCode : MonoBehaviour {string x =;" +
        "void Start () {string a =, b =;x = x.Insert(124,a+x+a);x = x.Insert(400, a+b+a+a);x = x.Insert(409,a+b+b+a);Debug.Log(x);" +
        "}}";

    // Start is called before the first frame update
    void Start()
    {
        string a = "\"";
        string b = "\\";
        // The offsets are character counts, so editing the text of x moves them.
        x = x.Insert(124, a + x + a);
        x = x.Insert(400, a + b + a + a);
        x = x.Insert(409, a + b + b + a);
        Debug.Log(x);
    }
}
