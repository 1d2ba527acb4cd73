/*
 * Reads a saved game (Manager) or saved player settings (Players) back from a file with
 * BinaryFormatter. Both loaders install GameBinder, which checks each type named in the stream
 * before it is created. Any type not on its allow list throws SerializationException, so loading
 * stops at the first such type.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace HoneyCheckers.LOGIC
{
    static class GameLoad
    {
        public static Manager Load(string path)
        {
            BinaryFormatter deserializer = new BinaryFormatter();
            deserializer.Binder = new GameBinder();

            // The stream is closed also when Deserialize throws.
            using (FileStream fd = File.OpenRead(path))
            {
                // The cast throws InvalidCastException if the stream's root object is not a
                // Manager.
                return (Manager)deserializer.Deserialize(fd);
            }
        }

        public static Players LoadSetting(string path)
        {
            BinaryFormatter deserializer = new BinaryFormatter();
            deserializer.Binder = new GameBinder();

            using (FileStream fd = File.OpenRead(path))
            {
                return (Players)deserializer.Deserialize(fd);
            }
        }

        /// <summary>
        /// dopuszcza tylko typy gry, kolekcje generyczne i proste typy wartosciowe
        /// </summary>
        private sealed class GameBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // With throwOnError false an unresolvable name yields null, which is rejected like
                // a disallowed type.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !isAllowed(type))
                    throw new SerializationException("Type not allowed: " + typeName);
                return type;
            }

            private static bool isAllowed(Type type)
            {
                // Arrays are judged by their element type, so int[][] is checked as int.
                while (type.IsArray)
                    type = type.GetElementType();
                if (type.Assembly == typeof(GameBinder).Assembly || type.IsPrimitive || type.IsEnum)
                    return true;
                if (type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                    || type == typeof(TimeSpan) || type == typeof(Guid))
                    return true;
                // Non-generic value types from System.Drawing, such as Point or Color, pass.
                if (type.IsValueType && !type.IsGenericType && type.Namespace == "System.Drawing")
                    return true;
                if (type.IsGenericType && type.Namespace == "System.Collections.Generic"
                    && !type.Name.StartsWith("Sorted") && !type.Name.StartsWith("ComparisonComparer"))
                {
                    // Each generic argument must pass as well, recursively:
                    // Stack<History.historyData> passes because History belongs to this assembly,
                    // while a list of a foreign class fails.
                    foreach (Type arg in type.GetGenericArguments())
                        if (!isAllowed(arg))
                            return false;
                    return true;
                }
                return false;
            }
        }
    }
}
