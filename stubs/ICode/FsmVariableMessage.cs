// Stand-in for ICode's networking add-on (ICode.FsmVariableMessage): a network message carrying one variable (bool, int, float or string values travel; others arrive empty).
using System;
using System.Globalization;
using UnityEngine.Networking;

namespace ICode
{
    public class FsmVariableMessage : MessageBase
    {
        public FsmVariable variable;

        public FsmVariableMessage(FsmVariable variable)
        {
            this.variable = variable;
        }

        public override void Serialize(NetworkWriter writer)
        {
            writer.Write(variable == null ? string.Empty : variable.GetType().FullName);
            writer.Write(variable == null || variable.Name == null ? string.Empty : variable.Name);
            object value = variable == null ? null : variable.GetValue();
            writer.Write(value is IConvertible ? Convert.ToString(value, CultureInfo.InvariantCulture) : string.Empty);
        }

        public override void Deserialize(NetworkReader reader)
        {
            string typeName = reader.ReadString();
            string name = reader.ReadString();
            string value = reader.ReadString();
            Type type = string.IsNullOrEmpty(typeName) ? null : typeof(FsmVariable).Assembly.GetType(typeName);
            if (type == null || !typeof(FsmVariable).IsAssignableFrom(type) || type.IsAbstract)
            {
                variable = null;
                return;
            }
            variable = (FsmVariable)Activator.CreateInstance(type);
            variable.Name = name;
            Type valueType = variable.VariableType;
            if (value.Length > 0 && typeof(IConvertible).IsAssignableFrom(valueType))
                variable.SetValue(Convert.ChangeType(value, valueType, CultureInfo.InvariantCulture));
        }
    }
}
