/*
 * Writes any serializable object graph to a file with BinaryFormatter and reads it back. Load
 * returns null when the file is absent. Reading goes through a nested binder that resolves each
 * type named in the stream and rejects any type outside an allow-list, so Load either returns an
 * object built from permitted types or throws. Both methods log a SerializationException to
 * Unity's console, rethrow it, and close the stream in every case.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class BinarySaver
{
    /// <summary>
    /// Сохранение объекта в бинарный файл
    /// </summary>
    /// <param name="obj">Объект(Класс) для сохранения</param>
    /// <param name="fileName">Путь к файлу для сохранения</param>
    public static void Save(object obj, string fileName)
    {
        // FileMode.Create truncates an existing file, so a failed Serialize can leave it empty or
        // partly written.
        var ws = new FileStream(fileName, FileMode.Create);
        var bf = new BinaryFormatter();
        try
        {
            bf.Serialize(ws, obj);
        }
        catch (SerializationException e)
        {
            Debug.Log("Failed to serialize. Reason: " + e.Message);
            throw;
        }
        finally
        {
            ws.Close();
        }
    }

    /// <summary>
    /// Выгрузка объекта из бинарного файла
    /// </summary>
    /// <param name="fileName">Путь к файлу для выгрузки</param>
    public static object Load(string fileName)
    {
        object obj = null;
        if (!File.Exists(fileName))
        {
            // A missing file gives null rather than an exception, so callers must test for null
            // before casting.
            return null;
        }
        var ws = new FileStream(fileName, FileMode.Open);
        try
        {
            var bf = new BinaryFormatter();
            // Each type name in the stream passes through BindToType before an instance is made.
            bf.Binder = new RestrictedBinder();
            obj = bf.Deserialize(ws);
        }
        catch (SerializationException e)
        {
            Debug.Log("Failed to deserialize. Reason: " + e.Message);
            throw;
        }
        finally
        {
            ws.Close();
        }
        return obj;
    }

    /// <summary>
    /// Allows only the game's own types, primitives, strings and generic collections of them.
    /// </summary>
    sealed class RestrictedBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            // A name that does not resolve is rejected as well; the exception reaches Load's
            // catch, where it is logged and rethrown.
            if (type == null || !IsAllowed(type))
                throw new SerializationException("Type not allowed: " + typeName);
            return type;
        }

        static bool IsAllowed(Type type)
        {
            // Arrays are judged by their element type, so string[] and int[][] pass. A
            // non-primitive type from another assembly, such as UnityEngine.Vector3, fails.
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsPrimitive || type == typeof(string))
                return true;
            if (type.Assembly == typeof(BinarySaver).Assembly)
                return true;
            if (type.IsGenericType && type.Assembly == typeof(object).Assembly && type.Namespace == "System.Collections.Generic")
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                        return false;
                }
                return true;
            }
            return false;
        }
    }
}
