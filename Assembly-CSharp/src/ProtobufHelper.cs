/*
 * Hands out one protobuf-net TypeModel for serializing the simulator's saved types, cached in
 * _currentModel after the first call. solridexSimTypeModel first looks up a precompiled serializer
 * type by assembly-qualified name and instantiates it. When that type cannot be resolved, it
 * builds a RuntimeTypeModel in dynamiclyConfiguredTypeModel from a fixed list of types, compiles
 * it in place and caches that instead. compileCurrentTypeModel builds the same list and compiles
 * it under the type name that the lookup expects.
 */
using System.Net;
using System.Reflection;
using ProtoBuf.Meta;
using UnityEngine;

public class ProtobufHelper
{
    public ProtobufHelper()
    {
    }
    /// <summary>
    /// Null until the first solridexSimTypeModel call; every later call returns this same instance.
    /// </summary>
    private static TypeModel _currentModel = null;
    public static TypeModel solridexSimTypeModel()
    {
        if (_currentModel != null)
                return _currentModel;
        
        Debug.Log("Attempting to dynamically load MySerializer...");

        //First attempt to dynamically load the serializer.
        System.Type t = System.Type.GetType("MySerializer, SolridexSimSerializer");
        if (t != null)
        {
            // The precompiled serializer is already compiled code, so it is used as it is.
            _currentModel = (TypeModel)System.Activator.CreateInstance(t);
            Debug.Log("MySerializer loaded...");
            return _currentModel;
        }
        Debug.LogError("Unable to load 'SolridexSimSerializer' dynamically, reverting to old way.. :(");
      
        // Otherwise revert back to dynamic!
        RuntimeTypeModel model = new ProtobufHelper().dynamiclyConfiguredTypeModel();
        // CompileInPlace builds the serializers in memory, so later (de)serialization runs
        // compiled code rather than reflecting over members each time.
        model.CompileInPlace();
        _currentModel = model;
        return _currentModel;
    }

    public RuntimeTypeModel dynamiclyConfiguredTypeModel()
    {
        RuntimeTypeModel model = TypeModel.Create();
        // Lets types with a static Parse(string) and a matching ToString, such as IPAddress, be
        // written as strings.
        model.AllowParseableTypes = true;
        // A type that is reached through a member but is not in the list below is added when first
        // met.
        model.AutoAddMissingTypes = true;
        // Add(t, true) applies the default behaviour, so each type's ProtoContract and ProtoMember
        // attributes decide its fields.
        addTypeToModel(model, typeof(AccessList));
        addTypeToModel(model, typeof(ConsoleCurrent));
        addTypeToModel(model, typeof(Interface));
        addTypeToModel(model, typeof(Ethernet));
        addTypeToModel(model, typeof(Line));
        addTypeToModel(model, typeof(ConLine));
        addTypeToModel(model, typeof(VtyLine));
        addTypeToModel(model, typeof(AuxLine));
        addTypeToModel(model, typeof(Nat));
        addTypeToModel(model, typeof(RouterConfig));
        addTypeToModel(model, typeof(PC));
        addTypeToModel(model, typeof(PortChannel));
        addTypeToModel(model, typeof(Router));
        addTypeToModel(model, typeof(Rip));
        addTypeToModel(model, typeof(Eigrp));
        addTypeToModel(model, typeof(Ospf));
        addTypeToModel(model, typeof(Ospfv3));
        addTypeToModel(model, typeof(Eigrpv6));
        addTypeToModel(model, typeof(Serial));
        addTypeToModel(model, typeof(Session));
        addTypeToModel(model, typeof(Tunnel));
        addTypeToModel(model, typeof(User));
        addTypeToModel(model, typeof(UserPass));
        addTypeToModel(model, typeof(Vlan));
        addTypeToModel(model, typeof(SimCommandInfoObject));
        addTypeToModel(model, typeof(SimCommandObjectDerived));
        addTypeToModel(model, typeof(SimCommandObject));
        addTypeToModel(model, typeof(ClassExtensions.StringArray));
        addTypeToModel(model, typeof(History));
        addTypeToModel(model, typeof(OspfDbEntry));

        return model;
    }

    /// <summary>
    /// Compiles the run-time model in memory; this runtime cannot write it out as the assembly that
    /// the dynamic load in solridexSimTypeModel looks for.
    /// </summary>
    public static void compileCurrentTypeModel()
    {
        Debug.Log("Saving current RuntimeTypeModel...");
        new ProtobufHelper().dynamiclyConfiguredTypeModel().Compile(new RuntimeTypeModel.CompilerOptions { TypeName = "MySerializer" });
    }

    private void addTypePropertiesToModel(RuntimeTypeModel typeModel, System.Type type)
    {
        foreach (PropertyInfo pInfo in type.GetProperties())
        {
            System.Type pType = pInfo.PropertyType;
            // Only complex types the model cannot yet serialize are walked; IPAddress is left out
            // because the model writes it as a parseable string.
            if (!pType.IsPrimitive && !pType.IsGenericType && pType != typeof(string)  && !typeModel.CanSerialize(pType) && pType != typeof(IPAddress))
            {
                // The type is added before its properties are walked, so the model can already
                // serialize it if a property refers back to it.
                addTypeToModel(typeModel, pType);
                addTypePropertiesToModel(typeModel, pType);
            }
        }
    }

    private MetaType addTypeToModel(RuntimeTypeModel typeModel, System.Type t)
    {
        return typeModel.Add(t, true);
    }

    public static bool shouldSaveProperty(PropertyInfo propInfo)
    {
        // Keeps only instance properties that can be both read and written back.
        return propInfo.CanRead && propInfo.CanWrite && !propInfo.GetGetMethod().IsStatic;
    }
}
