using System;
using System.Reflection;
using System.Runtime.Serialization;


public sealed class VersionDeserializationBinder : SerializationBinder 
{ 
   public override Type BindToType(string assemblyName, string typeName) 
   { 
      // If for some reason the assemblyName is empty or the typeName is empty 
      // return Null to make the formatter use the default bindings mechanism 
      if (!String.IsNullOrEmpty(assemblyName) && !String.IsNullOrEmpty(typeName)) 
      { 
         Type _returnedType = null;

          // The assembly name recorded in the stream is replaced with the executing assembly.
          // Saved types therefore resolve against the running program, and null is returned if no
          // such type exists.
          assemblyName = Assembly.GetExecutingAssembly().FullName;
          _returnedType = Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));

         return _returnedType; 
      } 

      return null;

   }
} 
