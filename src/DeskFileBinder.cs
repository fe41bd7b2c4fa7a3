using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;

using LiveForm;

namespace SoftDesk
{
    /// <summary>
    /// Lets the BinaryFormatter build only the types that desk files hold, so a file from elsewhere
    /// cannot make it create any other object.
    /// </summary>
    public class DeskFileBinder : SerializationBinder
    {
        private static readonly Type[] myDeskTypes =
            { typeof(ArrayList), typeof(DeskHandlerHelper), typeof(LiveFormControlData), typeof(Rectangle) };

        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type DeskType in myDeskTypes)
            {
                if (DeskType.FullName == typeName && DeskType.Assembly.GetName().Name == new AssemblyName(assemblyName).Name)
                    return DeskType;
            }
            throw new SerializationException("No desk data: " + typeName);
        }
    }
}
