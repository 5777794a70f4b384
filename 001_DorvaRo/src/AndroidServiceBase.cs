/*
 * Holds a Java class name for subclasses and lazily creates, once per instance, an
 * AndroidJavaObject and an AndroidJavaClass for that name. The two properties are independent, and
 * creation happens on first access rather than in the constructor.
 */
using UnityEngine;

public class AndroidServiceBase
{
    private readonly string _javaClassName;
    private AndroidJavaObject _javaObject;
    private AndroidJavaClass _javaClass;

    protected AndroidServiceBase(string name)
    {
        _javaClassName = name;
    }

    protected AndroidJavaObject JavaObject
    {
        get
        {
            if (_javaObject == null)
            {
                // new AndroidJavaObject constructs a Java instance of the class, so the Java
                // constructor runs on the first access only.
                _javaObject = new AndroidJavaObject(_javaClassName);
            }
            return _javaObject;
        }
    }

    protected AndroidJavaClass JavaClass
    {
        get
        {
            if (_javaClass == null)
            {
                _javaClass = new AndroidJavaClass(_javaClassName);
            }
            return _javaClass;
        }
    }
}
