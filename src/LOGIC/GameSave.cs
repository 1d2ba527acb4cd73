/*
 * Writes a Manager or a Players object to a file with BinaryFormatter, replacing any existing
 * file; a null argument writes nothing.
 */
using HoneyCheckers.EVENTARGS;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace HoneyCheckers.LOGIC
{
    static class GameSave
    {
        public static void Save(string path,Manager m)
        {
            if (m != null)
            {
                BinaryFormatter bFormatter = new BinaryFormatter();
                // Errors opening or writing the file propagate to the caller here.
                using (FileStream fStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                    bFormatter.Serialize(fStream, m);
            }
        }
        public static void Save(string path, Players p)
        {
            if (p != null)
            {
                try
                {
                    BinaryFormatter bFormatter = new BinaryFormatter();
                    using (FileStream fStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.None))
                        bFormatter.Serialize(fStream, p);
                }
                catch
                {
                    // Any failure is dropped silently, so the caller cannot tell whether the
                    // players file was written.
                    return;
                }
            }
        }
    }
}
