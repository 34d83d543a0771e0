/*
 * Reads and writes one object of type T as a file. Load2 and Save2 use DataContractSerializer,
 * while Load and Save use XmlSerializer, so a file is read back with the method matching the one
 * that wrote it. No exception leaves any method: each failure is caught, its text goes into
 * LastError, and the call returns false. The file stream is always closed in a finally block.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace CommonToolsLibrary
{
    #region LoadSaveData

    public class LoadSaveData<T>
    {
        /// <summary>
        /// Set only when a call fails and never cleared on success, so it can still hold the
        /// message from an earlier failed call.
        /// </summary>
        public string LastError { get; set; }

        /// <summary>
        /// Laad files met DataContractSerializer ipv XmlSerializer
        /// </summary>
        public bool Load2(string Filename, ref T data)
        {
            bool bGoed = true;
            // A missing file makes Load2 return true and leaves data untouched.
            if (File.Exists(Filename))
            {
                FileStream fileStream = null;
                try
                {
                    DataContractSerializer serializer = new DataContractSerializer(typeof(T));

                    fileStream = new FileStream(Filename, FileMode.Open);
                    // The whole file is read into memory and then deserialized from a
                    // MemoryStream. The file is already fully read before deserialization starts.
                    byte[] data1 = new byte[fileStream.Length];
                    fileStream.Read(data1, 0, (int)fileStream.Length);
                    MemoryStream ms = new MemoryStream(data1);
                    // data is assigned only after deserialization succeeds, so on any exception
                    // the caller keeps its previous value.
                    data = (T)serializer.ReadObject(ms);
                }
                catch (Exception ex)
                {
                    // InnerException is formatted with its ToString text, and a null inner
                    // exception adds nothing.
                    LastError = String.Format("LoadSaveData.Save returned {0}\n\tInnerException= {1}", ex.Message, ex.InnerException);
                    bGoed = false;
                }
                finally
                {
                    if (fileStream != null)
                        fileStream.Close();
                }
            }
            return bGoed;
        }

        public bool Save2(string Filename, T data)
        {
            bool bGoed = true;
            FileStream writer = null;
            try
            {
                // File.Create empties an existing file first, so if WriteObject then throws, the
                // file is left truncated or partly written.
                writer = File.Create(Filename);
                DataContractSerializer serializer = new DataContractSerializer(typeof(T));
                serializer.WriteObject(writer, data);
            }
            catch (Exception ex)
            {
                LastError = String.Format("LoadSaveData.Save returned {0}\n\tInnerException= {1}", ex.Message, ex.InnerException);
                bGoed = false;
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
            return bGoed;
        }

        /// <summary>
        /// Laad het opgeslagen bestand Filename in opslagvariable data van type T
        /// </summary>
        public bool Load(string Filename, ref T data)
        {
            // Unlike Load2, this starts at false, so a missing file returns false with data
            // unchanged.
            bool bGoed = false;
            if (File.Exists(Filename))
            {
                bGoed = true;
                FileStream fileStream = null;
                try
                {
                    XmlSerializer serializer =
                        new XmlSerializer(typeof(T));

                    fileStream = new FileStream(Filename, FileMode.Open);
                    byte[] data1 = new byte[fileStream.Length];
                    fileStream.Read(data1, 0, (int)fileStream.Length);
                    MemoryStream ms = new MemoryStream(data1);
                    data = (T)serializer.Deserialize(ms);
                }
                catch (Exception ex)
                {
                    LastError = String.Format("LoadSaveData.Save returned {0}\n\tInnerException= {1}", ex.Message, ex.InnerException);
                    bGoed = false;
                }
                finally
                {
                    if (fileStream != null)
                        fileStream.Close();
                }
            }
            return bGoed;
        }

        /// <summary>
        /// Sla de data van type T op in het bestand Filename 
        /// (op basis van Serializer van onderliggende types)
        /// </summary>
        public bool Save(string Filename, T data)
        {
            bool bGoed = true;
            FileStream writer = null;
            try
            {
                // As in Save2, the target is truncated before Serialize runs.
                writer = File.Create(Filename);
                XmlSerializer serializer = 
                    new XmlSerializer(typeof(T));
                serializer.Serialize(writer, data);
            }
            catch (Exception ex)
            {
                LastError = String.Format("LoadSaveData.Save returned {0}\n\tInnerException= {1}", ex.Message, ex.InnerException);
                bGoed = false;
            }
            finally
            {
                if (writer != null)
                    writer.Close();
            }
            return bGoed;
        }
    }
    #endregion
}
