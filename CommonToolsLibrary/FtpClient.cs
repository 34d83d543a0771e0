using System;
using System.IO;
using System.Net;


namespace CommonToolsLibrary
{
    

    /// <summary>
    /// Each call builds a request from host plus the given path and logs in with the stored
    /// credentials. The request, response and stream fields are shared by all calls, so one
    /// instance serves one call at a time.
    /// </summary>
    public class FtpClient
    {
        string host = null;
        string user = null;
        string pass = null;
        FtpWebRequest ftpRequest = null;
        FtpWebResponse ftpResponse = null;
        Stream ftpStream = null;
        /// <summary>
        /// Bytes moved per read and per write during transfers.
        /// </summary>
        int bufferSize = 2048;

        /// <summary>
        /// Only download and upload set this. They clear it at the start and fill it with the
        /// exception text when they return false. The other methods write errors to the console
        /// only.
        /// </summary>
        public string sLastError = "";

        public FtpClient(string hostIP, string userName, string password) { host = hostIP; user = userName; pass = password; }

        public bool download(string remoteFile, string localFile)
        {
            sLastError = "";
            try
            {
                string uristring = host.Trim();
                if (uristring.EndsWith(":"))
                {
                    //nothing to be added
                }
                else if (uristring.EndsWith("/"))
                {
                    // nothing to added
                }
                else
                {
                    uristring = uristring + "/";
                }
                uristring = uristring + remoteFile;

                /* Create an FTP Request */
                ftpRequest = (FtpWebRequest)WebRequest.Create(uristring);
                /* Log in to the FTP Server with the User Name and Password Provided */
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                /* When in doubt, use these options */
                ftpRequest.UseBinary = true;
                // Binary mode copies bytes unchanged. Passive mode has the client open the data
                // connection. KeepAlive leaves the control connection open after the request.
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                /* Specify the Type of FTP Request */
                ftpRequest.Method = WebRequestMethods.Ftp.DownloadFile;
                /* Establish Return Communication with the FTP Server */
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                /* Get the FTP Server's Response Stream */
                ftpStream = ftpResponse.GetResponseStream();
                /* Open a File Stream to Write the Downloaded File */
                FileStream localFileStream = new FileStream(localFile, FileMode.Create);
                /* Buffer for the Downloaded Data */
                byte[] byteBuffer = new byte[bufferSize];
                // The local file has been created or overwritten. Read returns 0 only at the end
                // of the stream, so the loop copies until the server closes the data; short reads
                // in between are normal.
                int bytesRead = ftpStream.Read(byteBuffer, 0, bufferSize);
                /* Download the File by Writing the Buffered Data Until the Transfer is Complete */
                try
                {
                    while (bytesRead > 0)
                    {
                        localFileStream.Write(byteBuffer, 0, bytesRead);
                        bytesRead = ftpStream.Read(byteBuffer, 0, bufferSize);
                    }
                }
                catch (Exception ex) { sLastError = ex.ToString(); Console.WriteLine(sLastError); }
                /* Resource Cleanup */
                localFileStream.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                return sLastError == "";
            }
            catch (Exception e) { sLastError = e.ToString(); Console.WriteLine(sLastError); }
            return false;
        }

        public bool upload(string remoteFile, string localFile)
        {
            sLastError = "";
            try
            {
                string uristring = host.Trim();
                if (uristring.EndsWith(":"))
                {
                    //nothing to be added
                }
                else if (uristring.EndsWith("/"))
                {
                    // nothing to added
                }
                else
                {
                    uristring = uristring + "/";
                }
                uristring = uristring + remoteFile;

                /* Create an FTP Request */
                ftpRequest = (FtpWebRequest)WebRequest.Create(uristring);
                /* Log in to the FTP Server with the User Name and Password Provided */
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                /* When in doubt, use these options */
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                /* Specify the Type of FTP Request */
                ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
                /* Get the FTP Server's Request Stream */
                ftpStream = ftpRequest.GetRequestStream();
                /* Open a File Stream to Read the File to Upload */
                FileStream localFileStream = new FileStream(localFile, FileMode.Open);
                /* Buffer for the Uploaded Data */
                byte[] byteBuffer = new byte[bufferSize];
                // The local file must exist for FileMode.Open above. If it does not, the exception
                // makes the method return false with sLastError set.
                int bytesSent = localFileStream.Read(byteBuffer, 0, bufferSize);
                try
                {
                    while (bytesSent != 0)
                    {
                        ftpStream.Write(byteBuffer, 0, bytesSent);
                        bytesSent = localFileStream.Read(byteBuffer, 0, bufferSize);
                    }
                }
                catch (Exception ex) { sLastError = ex.ToString(); Console.WriteLine(sLastError); }
                localFileStream.Close();
                // Closing the request stream ends the data transfer. No response is read for
                // uploads.
                ftpStream.Close();
                ftpRequest = null;
                return sLastError == "";
            }
            catch (Exception e) { sLastError = e.ToString(); Console.WriteLine(sLastError); }
            return false;
        }

        /// <summary>
        /// Reports nothing to the caller. A server refusal is only written to the console.
        /// </summary>
        public void delete(string deleteFile)
        {
            try
            {
                string uristring = host.Trim();
                if (uristring.EndsWith(":"))
                {
                    //nothing to be added
                }
                else if (uristring.EndsWith("/"))
                {
                    // nothing to added
                }
                else
                {
                    uristring = uristring + "/";
                }
                uristring = uristring + deleteFile;

                /* Create an FTP Request */
                ftpRequest = (FtpWebRequest)WebRequest.Create(uristring);
                /* Log in to the FTP Server with the User Name and Password Provided */
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                /* When in doubt, use these options */
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                /* Specify the Type of FTP Request */
                ftpRequest.Method = WebRequestMethods.Ftp.DeleteFile;
                /* Establish Return Communication with the FTP Server */
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                /* Resource Cleanup */
                ftpResponse.Close();
                ftpRequest = null;
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            return;
        }

        /// <summary>
        /// RenameTo receives newFileName as given, without the host prefix.
        /// </summary>
        public void rename(string currentFileNameAndPath, string newFileName)
        {
            try
            {
                string uristring = host.Trim();
                if (uristring.EndsWith(":"))
                {
                    //nothing to be added
                }
                else if (uristring.EndsWith("/"))
                {
                    // nothing to added
                }
                else
                {
                    uristring = uristring + "/";
                }
                uristring = uristring + currentFileNameAndPath;

                /* Create an FTP Request */
                ftpRequest = (FtpWebRequest)WebRequest.Create(uristring);
                /* Log in to the FTP Server with the User Name and Password Provided */
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                /* When in doubt, use these options */
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                /* Specify the Type of FTP Request */
                ftpRequest.Method = WebRequestMethods.Ftp.Rename;
                /* Rename the File */
                ftpRequest.RenameTo = newFileName;
                /* Establish Return Communication with the FTP Server */
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                /* Resource Cleanup */
                ftpResponse.Close();
                ftpRequest = null;
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            return;
        }

        /// <summary>
        /// A server refusal is only written to the console, and the caller gets no result.
        /// </summary>
        public void createDirectory(string newDirectory)
        {
            try
            {
                string uristring = host.Trim();
                if (uristring.EndsWith(":"))
                {
                    //nothing to be added
                }
                else if (uristring.EndsWith("/"))
                {
                    // nothing to added
                }
                else
                {
                    uristring = uristring + "/";
                }
                uristring = uristring + newDirectory;
                
                /* Create an FTP Request */
                ftpRequest = (FtpWebRequest)WebRequest.Create(uristring);
                /* Log in to the FTP Server with the User Name and Password Provided */
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                /* When in doubt, use these options */
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                /* Specify the Type of FTP Request */
                ftpRequest.Method = WebRequestMethods.Ftp.MakeDirectory;
                /* Establish Return Communication with the FTP Server */
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                /* Resource Cleanup */
                ftpResponse.Close();
                ftpRequest = null;
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            return;
        }

        public void removeDirectory(string directory)
        {
            try
            {
                string uristring = host.Trim();
                if (uristring.EndsWith(":"))
                {
                    //nothing to be added
                }
                else if (uristring.EndsWith("/"))
                {
                    // nothing to added
                }
                else
                {
                    uristring = uristring + "/";
                }
                uristring = uristring + directory;

                /* Create an FTP Request */
                ftpRequest = (FtpWebRequest)WebRequest.Create(uristring);
                /* Log in to the FTP Server with the User Name and Password Provided */
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                /* When in doubt, use these options */
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                /* Specify the Type of FTP Request */
                ftpRequest.Method = WebRequestMethods.Ftp.RemoveDirectory;
                /* Establish Return Communication with the FTP Server */
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                /* Resource Cleanup */
                ftpResponse.Close();
                ftpRequest = null;
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            return;
        }

        /// <summary>
        /// Returns the file's date and time that the server reports, which the response holds as
        /// LastModified (its stream stays empty), and "" if the request itself failed.
        /// </summary>
        public string getFileCreatedDateTime(string fileName)
        {
            try
            {
                string uristring = host.Trim();
                if (uristring.EndsWith(":"))
                {
                    //nothing to be added
                }
                else if (uristring.EndsWith("/"))
                {
                    // nothing to added
                }
                else
                {
                    uristring = uristring + "/";
                }
                uristring = uristring + fileName;

                /* Create an FTP Request */
                ftpRequest = (FtpWebRequest)WebRequest.Create(uristring);
                /* Log in to the FTP Server with the User Name and Password Provided */
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                /* When in doubt, use these options */
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                /* Specify the Type of FTP Request */
                ftpRequest.Method = WebRequestMethods.Ftp.GetDateTimestamp;
                /* Establish Return Communication with the FTP Server */
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                /* Get the FTP Server's Response Stream */
                ftpStream = ftpResponse.GetResponseStream();
                StreamReader ftpReader = new StreamReader(ftpStream);
                /* Store the Raw Response */
                string fileInfo = null;
                /* Read the Full Response Stream */
                try { fileInfo = ftpReader.ReadToEnd(); }
                catch (Exception ex) { Console.WriteLine(ex.ToString()); }
                /* Resource Cleanup */
                ftpReader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                /* Return the Datestamp of the file/directory */
                return ftpResponse.LastModified.ToString();
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            /* Return an empty string if an Exception Occurs */
            return "";
        }

        /// <summary>
        /// Returns the size in bytes that the server reports, which the response holds as
        /// ContentLength (its stream stays empty), and "" if the request itself failed.
        /// </summary>
        public string getFileSize(string fileName)
        {
            try
            {
                string uristring = host.Trim();
                if (uristring.EndsWith(":"))
                {
                    //nothing to be added
                }
                else if (uristring.EndsWith("/"))
                {
                    // nothing to added
                }
                else
                {
                    uristring = uristring + "/";
                }
                uristring = uristring + fileName;

                /* Create an FTP Request */
                ftpRequest = (FtpWebRequest)WebRequest.Create(uristring);
                /* Log in to the FTP Server with the User Name and Password Provided */
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                /* When in doubt, use these options */
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                /* Specify the Type of FTP Request */
                ftpRequest.Method = WebRequestMethods.Ftp.GetFileSize;
                /* Establish Return Communication with the FTP Server */
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                /* Get the FTP Server's Response Stream */
                ftpStream = ftpResponse.GetResponseStream();
                StreamReader ftpReader = new StreamReader(ftpStream);
                /* Store the Raw Response */
                string fileInfo = null;
                /* Read the Full Response Stream */
                try
                {
                    while (ftpReader.EndOfStream != true)
                    {
                        fileInfo = ftpReader.ReadToEnd();
                    }
                }
                catch (Exception ex) { Console.WriteLine(ex.ToString()); }
                /* Resource Cleanup */
                ftpReader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                /* Return the Size of the File */
                return ftpResponse.ContentLength.ToString();
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            /* Return an empty string if an Exception Occurs */
            return "";
        }

        /// <summary>
        /// Lines are joined with '|' and then split again, so the array ends with an empty element:
        /// "a.txt" and "b.txt" give { "a.txt", "b.txt", "" }. On any failure the result is a
        /// one-element array holding "", never an empty array.
        /// </summary>
        public string[] directoryListSimple(string directory)
        {
            try
            {
                string uristring = host.Trim();
                if (uristring.EndsWith(":"))
                {
                    //nothing to be added
                }
                else if (uristring.EndsWith("/"))
                {
                    // nothing to added
                }
                else
                {
                    uristring = uristring + "/";
                }
                uristring = uristring + directory;

                /* Create an FTP Request */
                ftpRequest = (FtpWebRequest)WebRequest.Create(uristring);
                /* Log in to the FTP Server with the User Name and Password Provided */
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                /* When in doubt, use these options */
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                /* Specify the Type of FTP Request */
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectory;
                /* Establish Return Communication with the FTP Server */
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                /* Get the FTP Server's Response Stream */
                ftpStream = ftpResponse.GetResponseStream();
                System.Threading.Thread.Sleep(5);
                StreamReader ftpReader = new StreamReader(ftpStream);
                /* Store the Raw Response */
                string directoryRaw = null;
                /* Read Each Line of the Response and Append a Pipe to Each Line for Easy Parsing */
                try
                {
                    while (ftpReader.EndOfStream != true)
                    {
                        directoryRaw += ftpReader.ReadLine() + "|";
                    }
                }
                catch (Exception ex) { Console.WriteLine(ex.ToString()); }
                /* Resource Cleanup */
                ftpReader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                /* Return the Directory Listing as a string Array by Parsing 'directoryRaw' with the appended '|' Delimiter */
                try
                {
                    // An empty listing leaves directoryRaw null. Split then throws, and the method
                    // falls through to { "" }.
                    string[] directoryList = directoryRaw.Split("|".ToCharArray());
                    return directoryList;
                }
                catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            /* Return an Empty string Array if an Exception Occurs */
            return new string[] { "" };
        }

        /// <summary>
        /// Same as directoryListSimple but with the server's detail lines, whose layout the server
        /// decides. An empty listing is caught by the null check and also gives { "" }.
        /// </summary>
        public string[] directoryListDetailed(string directory)
        {
            try
            {
                string uristring = host.Trim();
                if (uristring.EndsWith(":"))
                {
                    //nothing to be added
                }
                else if (uristring.EndsWith("/"))
                {
                    // nothing to added
                }
                else
                {
                    uristring = uristring + "/";
                }
                uristring = uristring + directory;

                /* Create an FTP Request */
                ftpRequest = (FtpWebRequest)WebRequest.Create(uristring);
                /* Log in to the FTP Server with the User Name and Password Provided */
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                /* When in doubt, use these options */
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.KeepAlive = true;
                /* Specify the Type of FTP Request */
                ftpRequest.Method = WebRequestMethods.Ftp.ListDirectoryDetails;
                /* Establish Return Communication with the FTP Server */
                ftpResponse = (FtpWebResponse)ftpRequest.GetResponse();
                /* Get the FTP Server's Response Stream */
                ftpStream = ftpResponse.GetResponseStream();
                System.Threading.Thread.Sleep(5);
                StreamReader ftpReader = new StreamReader(ftpStream);
                /* Store the Raw Response */
                string directoryRaw = null;
                /* Read Each Line of the Response and Append a Pipe to Each Line for Easy Parsing */
                try
                {
                    while (ftpReader.EndOfStream != true)
                    {
                        directoryRaw += ftpReader.ReadLine() + "|";
                    }
                }
                catch (Exception ex) { Console.WriteLine(ex.ToString()); }
                /* Resource Cleanup */
                ftpReader.Close();
                ftpStream.Close();
                ftpResponse.Close();
                ftpRequest = null;
                /* Return the Directory Listing as a string Array by Parsing 'directoryRaw' with the appended '|' Delimiter */
                if (directoryRaw != null)
                {
                    try
                    {
                        string[] directoryList = directoryRaw.Split("|".ToCharArray());
                        return directoryList;
                    }
                    catch (Exception ex) { Console.WriteLine(ex.ToString()); }
                }
            }
            catch (Exception ex) { Console.WriteLine(ex.ToString()); }
            /* Return an Empty string Array if an Exception Occurs */
            return new string[] { "" };
        }
    }
}
