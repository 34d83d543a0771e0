using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace CommonToolsLibrary.Settings
{
    /// <summary>
    /// Saves and loads any object, also lists of interface-typed objects, with the
    /// DataContractSerializer. LoadSaveData's DataContract path takes no known types, so here
    /// every object is written with its full type and assembly name and read back as that type.
    /// Failures are reported through the return value and LastError, as LoadSaveData does.
    /// </summary>
    public static class LoadSaveObjects
    {
        public static string LastError { get; set; }

        public static bool Save(string Filename, object data)
        {
            try
            {
                using (FileStream writer = File.Create(Filename))
                    Serializer(data.GetType()).WriteObject(writer, data);
                return true;
            }
            catch (Exception ex)
            {
                LastError = String.Format("LoadSaveObjects.Save returned {0}\n\tInnerException= {1}", ex.Message, ex.InnerException);
                return false;
            }
        }

        /// <summary>
        /// Reads a file written by Save into data; on failure data is left untouched.
        /// </summary>
        public static bool Load<T>(string Filename, ref T data)
        {
            try
            {
                using (FileStream reader = File.OpenRead(Filename))
                    data = (T)Serializer(typeof(T)).ReadObject(reader);
                return true;
            }
            catch (Exception ex)
            {
                LastError = String.Format("LoadSaveObjects.Load returned {0}\n\tInnerException= {1}", ex.Message, ex.InnerException);
                return false;
            }
        }

        private static DataContractSerializer Serializer(Type type)
        {
            return new DataContractSerializer(type, new DataContractSerializerSettings { DataContractResolver = new TypeNameResolver() });
        }

        /// <summary>
        /// Names each object's type by its full name and assembly, so no known types are needed.
        /// </summary>
        private class TypeNameResolver : DataContractResolver
        {
            public override bool TryResolveType(Type type, Type declaredType, DataContractResolver knownTypeResolver, out XmlDictionaryString typeName, out XmlDictionaryString typeNamespace)
            {
                if (knownTypeResolver.TryResolveType(type, declaredType, null, out typeName, out typeNamespace))
                    return true;
                XmlDictionary dictionary = new XmlDictionary();
                typeName = dictionary.Add(type.FullName);
                typeNamespace = dictionary.Add(type.Assembly.GetName().Name);
                return true;
            }

            public override Type ResolveName(string typeName, string typeNamespace, Type declaredType, DataContractResolver knownTypeResolver)
            {
                return knownTypeResolver.ResolveName(typeName, typeNamespace, declaredType, null)
                    ?? Type.GetType(typeName + ", " + typeNamespace);
            }
        }
    }
}
