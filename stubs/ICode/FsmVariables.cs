// Stand-in for ICode (Unitycoding) variables: FsmVariable and the typed FsmBool, FsmInt, FsmFloat, FsmString, FsmGameObject, FsmObject, FsmVector3 keeping their Value.
using System;
using System.Globalization;
using UnityEngine;

namespace ICode
{
    [Serializable]
    public abstract class FsmVariable
    {
        public string Name;

        public abstract Type VariableType { get; }

        public abstract object GetValue();

        public abstract void SetValue(object value);
    }

    [Serializable]
    public abstract class FsmVariable<T> : FsmVariable
    {
        public T Value { get; set; }

        public override Type VariableType
        {
            get { return typeof(T); }
        }

        public override object GetValue()
        {
            return Value;
        }

        // Numbers and strings are converted (e.g. a long into an FsmInt); other values must have the type.
        public override void SetValue(object value)
        {
            if (value == null)
                Value = default(T);
            else if (value is T)
                Value = (T)value;
            else
                Value = (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    [Serializable]
    public class FsmBool : FsmVariable<bool>
    {
    }

    [Serializable]
    public class FsmInt : FsmVariable<int>
    {
    }

    [Serializable]
    public class FsmFloat : FsmVariable<float>
    {
    }

    [Serializable]
    public class FsmString : FsmVariable<string>
    {
    }

    [Serializable]
    public class FsmGameObject : FsmVariable<GameObject>
    {
    }

    [Serializable]
    public class FsmObject : FsmVariable<UnityEngine.Object>
    {
    }

    [Serializable]
    public class FsmVector3 : FsmVariable<Vector3>
    {
    }
}
