using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using Infragistics.Win.Serialization;

namespace Infragistics.Win.UltraWinListView.Serialization
{
    /// <summary>
    /// Implementation of a SerializationBinder
    /// </summary>
    /// <remarks>
    /// <para class="body">When using the BinaryFormatter (or other type that uses implements IFormatter) set the Binder property to an instance of the Binder to ensure that the proper types are resolved when deserializing.</para>
    /// </remarks>
    public class Binder : Infragistics.Win.Serialization.Binder
    {
        /// <summary>
        /// Controls the binding of a serialized object to a type.
        /// </summary>
        /// <param name="assemblyName">Specifies the assembly name of the serialized object. </param>
        /// <param name="typeName">Specifies the type name of the serialized object. </param>
        /// <exception cref="T:System.Security.SecurityException">
        /// The immediate caller does not have infrastructure permission. Demand value: System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter</exception>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            if (assemblyName == null || !assemblyName.StartsWith("Infragistics.Win.UltraWinListView"))
                return base.BindToType(assemblyName, typeName);

            System.Type type = null;

            // alter the assemblyname to use the help binder class's asembly name
            //
            try
            {
                assemblyName = typeof(UltraListView).Assembly.FullName;
            }
            catch
            {
                assemblyName = AssemblyRef.BinderAssemblyName;
            }

            type = System.Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));

            if (type == null)
                return base.BindToType(assemblyName, typeName);

            return type;
        }
    }
}
