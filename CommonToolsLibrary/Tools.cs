#region Using Directives

using System;
using System.Reflection;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;

using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace CommonToolsLibrary
{
    /// <summary>
    /// Static helpers grouped into nested classes by topic; the list helpers are extension or
    /// static methods and mutate nothing except where noted.
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// create a deep copy of a list. 
        /// if a list entry is based on the interface IF_Cloneable, 
        ///     the Clone method is used, otherwise MemberWiseClone is used. 
        /// if MemberWiseClone is not available, a plain copy of the list entry is used. 
        /// MAKE SURE TO ADD interface IF_Cloneable AND IMPLEMENT THE Clone METHOD TO YOUR CLASSES!!!
        /// </summary>
        public static List<T> Clone<T>(this List<T> originalList)
        {
            if (originalList == null)
                return null;

            List<T> newList = new List<T>();

            Type itftype = typeof(CommonToolsLibrary.IF_Cloneable<>);

            for (int i = 0; i < originalList.Count; i++)
            {
                if (originalList[i] == null)
                {
                    // Null entries stay null, so the copy keeps the same Count and index positions
                    // as the original.
                    newList.Add(default(T));
                }
                else
                {
                    T entry = originalList[i];
                    Type entrytype = entry.GetType();

                    // The interface is matched by its simple name only, so any generic
                    // IF_Cloneable from any namespace qualifies.
                    IEnumerable<Type> itf = entrytype.GetInterfaces().Where(c => c.Name == itftype.Name);
                    if (itf.Any())
                    {
                        // The Clone result is cast back to T; a Clone returning an unrelated type
                        // throws InvalidCastException here.
                        newList.Add((T)entrytype.GetInterface(itftype.Name).GetMethod("Clone").Invoke(originalList[i], new object[] { }));
                    }
                    else
                    {
                        // MemberwiseClone is protected, so it is looked up as a non-public
                        // instance method; it gives a shallow copy of the entry.
                        MethodInfo method = entrytype.GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (method != null)
                            newList.Add((T)method.Invoke(originalList[i], new object[] { }));
                        else
                            newList.Add(originalList[i]);
                    }
                }
            }

            return newList;
        }

        /// ApplicationPath is a property to get the path of the executable file
        public static string ApplicationPath
        {
            get
            {
                string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                // CodeBase is a URI; after GetDirectoryName it starts with "file:\" (6
                // characters), so removing 6 leaves a local path such as "C:\app".
                return appPath.Substring(6);  // remove file:\ => only start path for new Folder Browser dialog
            }
        }

        public static Color QBColor(int colorIndex)
        {
            // Indexes 0 to 15 map to fixed colours; any other value, including negatives, falls
            // back to Black.
            switch (colorIndex)
            {
                case 0: return Color.Black;
                case 1: return Color.Blue;
                case 2: return Color.Green;
                case 3: return Color.Cyan;
                case 4: return Color.Red;
                case 5: return Color.Magenta;
                case 6: return Color.Brown;
                case 7: return Color.BlueViolet;
                case 8: return Color.Gray;
                case 9: return Color.LightBlue;
                case 10: return Color.LightGreen;
                case 11: return Color.LightCyan;
                case 12: return Color.IndianRed;
                case 13: return Color.LightPink;
                case 14: return Color.DarkGoldenrod;
                case 15: return Color.LightSalmon;
                default: return Color.Black;
            }
        }

        /// <summary>
        /// ReleaseNotes class to show AssemblyLibrary versions and ReleaseNotes and compatibility versions.
        /// ATTENTION !!! Make sure that the calling assembly get the AssemblyLibrary Information during InitializeComponent()
        /// otherwise the requested class ReleaseNotes will not be found.
        /// </summary>
        public static class ReleaseNotes
        {
            #region Library

            /// <summary>
            /// GetLibraryInformation 
            /// </summary>
            /// <param name="assembly">assembly</param>
            /// <param name="full">show all libraries</param>
            /// <returns>libraries and versions</returns>
            public static string GetLibraryInformation(Assembly assembly, bool full = false)
            {
                if (assembly == null) return "";
  
                var refs = assembly.GetReferencedAssemblies();
                if (refs == null) return "";

                List<AssemblyName> sortedRefs = refs.ToList();

                if (!full)
                {
                    // Without full, only references with an empty public key token are listed,
                    // which drops strong-named framework assemblies.
                    sortedRefs = refs.Where(x => !x.GetPublicKeyToken().Any()).ToList();
                }

                var siteInfo = new List<string>();
                foreach (var assemblyName in sortedRefs)
                {
                    // Each line is "Name.dll \tvVersion"; UC_LibraryOverview splits on ".dll" and
                    // replaces the tab, so keep this format in step.
                    siteInfo.Add(assemblyName.Name + ".dll \tv" + assemblyName.Version.ToString());
                }
                // Sorting the finished strings orders the list by assembly name.
                siteInfo.Sort();
                return string.Join("\r\n", siteInfo);
            }
            #endregion
            #region Release Notes

            /// <summary>
            /// Makes it possible to show release notes of any external Library / DLL from within.
            /// </summary>
            /// <param name="filename"></param>
            public static void ShowReleaseNotes(string filename)
            {
                try
                {
                    // LoadFile loads into the current domain and cannot be unloaded; every failure
                    // below is swallowed by the empty catch, so the user sees nothing.
                    Assembly lib = Assembly.LoadFile(filename);
                    Type[] ExportedTypes = lib.GetExportedTypes();
                    // The first exported type named ReleaseNotes is taken, whatever its namespace.
                    Type releaseNotes = ExportedTypes.FirstOrDefault(x => x.Name == "ReleaseNotes");    // find class

                    if (releaseNotes != null)
                    {
                        Type relNotesClass = lib.GetType(releaseNotes.FullName);  // release notes class
                        // GetMethod without parameters throws AmbiguousMatchException if Show is
                        // overloaded; that is swallowed as well.
                        MethodInfo theMethod = relNotesClass.GetMethod("Show");                         // method to show the release notes
                        if (theMethod != null)
                        {
                            if (theMethod.IsStatic)
                                theMethod.Invoke(null, null);                                           // it's a static class. Don't instantiate it
                            else
                            {
                                // A non-static Show needs a public parameterless constructor on
                                // the class.
                                object relNotes = Activator.CreateInstance(relNotesClass);              // create one instance
                                theMethod.Invoke(relNotes, null);                                       // invoke Method
                            }
                        }
                    }
                }
                catch { }
            }
            #endregion
        }

        #region Lists

        public static class Lists
        {
            /// <summary>
            /// shift a list x places to the left
            /// </summary>
            /// <param name="list">list<T></param>
            /// <param name="number">int number of places to shift left (modulo list.Count)</param>
            /// <returns></returns>
            public static List<T> ShiftLeft<T>(List<T> list, int number)
            {
                if (list == null) return list;
                if (list.Count == 0) return list;
                // Only counts above Count are reduced; number equal to Count passes through and
                // shifts a full turn, giving the same order. Example: Count 5, number 7 gives 2.
                if (number > list.Count) number %= list.Count;
                // Zero or negative counts leave the list untouched, so a negative number never
                // shifts the other way.
                if (number <= 0) return list;
                // The list is changed in place and the same instance is returned. Example:
                // [a,b,c,d], 1 gives [b,c,d,a].
                var newRange = list.GetRange(0, number);
                list.RemoveRange(0, number);
                list.AddRange(newRange);
                return list;
            }

            /// <summary>
            /// shift a list x places to the right
            /// </summary>
            /// <param name="list">list<T></param>
            /// <param name="number">int number of places to shift right (modulo list.Count)</param>
            /// <returns></returns>
            public static List<T> ShiftRight<T>(List<T> list, int number)
            {
                if (list == null) return list;
                if (list.Count == 0) return list;
                if (number > list.Count) number %= list.Count;
                if (number <= 0) return list;
                // Example: [a,b,c,d], shift right 1 takes [d] from the end and inserts it at the
                // front, giving [d,a,b,c].
                var newRange = list.GetRange(list.Count - number, number);
                list.RemoveRange(list.Count - number, number);
                list.InsertRange(0, newRange);
                return list;
            }
        }
        #endregion
        #region IO

        /// <summary>
        /// IO class to handle InputOutput and methods concerning file and directory handling
        /// </summary>
        public static class IO
        {
            /// ApplicationPath is a property to get the path of the executable file
            public static string ApplicationPath
            {
                get
                {
                    string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase);
                    return appPath.Substring(6);  // remove file:\ => only start path for new Folder Browser dialog
                }
            }

            /// <summary>
            /// CopyDirectory 
            /// </summary>
            /// <param name="sourceDirName">source</param>
            /// <param name="destDirName">destination</param>
            /// <param name="copySubDirs">recursive copy subdirectories</param>
            public static void CopyDirectory(string sourceDirName, string destDirName, bool copySubDirs)
            {
                var sourceDirInfo = new DirectoryInfo(sourceDirName);  //ermitteln source directory
                // A missing source ends silently without creating the destination.
                if (!sourceDirInfo.Exists) return;

                // Subdirectories are read before the destination is created, so a destination
                // nested inside the source is not recursed into on this level.
                var dirs = sourceDirInfo.GetDirectories();         //ermitteln source directory

                if (!Directory.Exists(destDirName))                // verzeichnis dest exist dann erstellen ...
                {
                    Directory.CreateDirectory(destDirName);   // //erstellen directory in build
                }

                var files = sourceDirInfo.GetFiles();                   // copy alle file into destDirec
                foreach (var file in files)
                {
                    string fmName = Path.Combine(destDirName, file.Name);
                    // Overwrite is false, so an existing file at the destination throws
                    // IOException and stops the copy part way.
                    file.CopyTo(fmName, false);
                }

                if (copySubDirs)
                {
                    foreach (var subdir in dirs)
                    {
                        string fmName = Path.Combine(destDirName, subdir.Name);
                        CopyDirectory(subdir.FullName, fmName, copySubDirs);
                    }
                }
            }

            /// <summary>
            /// EmptyDirectory 
            /// </summary>
            /// <param name="DirName">directory</param>
            /// <param name="IncludeSubDirs">include subdirectories (default = true)</param>
            /// <param name="CreateIfNotExist">create directory if not exist (default = false)</param>
            /// <returns>false = error; true = empty</returns>
            public static bool EmptyDirectory(string DirName, bool IncludeSubDirs = true, bool CreateIfNotExist = false)
            {
                var dirInfo = new DirectoryInfo(DirName);
                if (!dirInfo.Exists)
                {
                    // Only creation is guarded; errors while deleting files or folders below
                    // propagate to the caller.
                    if (!CreateIfNotExist) return false;
                    try
                    {
                        Directory.CreateDirectory(DirName);
                        if (!Directory.Exists(DirName)) return false;
                    }
                    catch (Exception)
                    {
                        return false;
                    }
                }

                var files = dirInfo.GetFiles();
                foreach (var file in files)  //declare and delete files 
                {
                    string fileName = Path.Combine(DirName, file.Name);
                    // File.Delete throws on read-only or locked files, leaving the directory
                    // partly emptied.
                    File.Delete(fileName);
                }

                if (IncludeSubDirs)
                {
                    var subDirs = dirInfo.GetDirectories();
                    foreach (var subDir in subDirs)   //declare and delete directories 
                    {
                        string strSourceDir = Path.Combine(DirName, subDir.Name);
                        // The subfolder must be emptied before Directory.Delete, which only
                        // removes empty folders.
                        EmptyDirectory(strSourceDir, true);  // recursive call

                        Directory.Delete(strSourceDir);  // delete dir
                    }
                }
                return true;
            }

            /// <summary>
            /// FindFile looks for filename recursive in path branches.
            /// it returns also the closest file found
            /// </summary>
            /// <param name="path">root path</param>
            /// <param name="name">filename</param>
            /// <returns>found file incl. path</returns>
            public static string FindFileName(string path, string name)
            {
                var fileList = new List<string>();

                // The whole tree under path is searched first; inaccessible folders throw from
                // Directory.GetDirectories.
                FindFileNames(path, name, ref fileList);

                if (fileList.Count == 1)
                {
                    return fileList.First();
                }
                string result = "";
                // The candidate with the fewest folder levels below the start wins; ties keep the
                // earlier one found.
                int count = 999;
                // The comparison base is the parent of path, so a file directly in path counts as
                // one level, and none as "" if no file is found.
                string startpath = Path.GetDirectoryName(path);

                foreach (string filename in fileList)
                {
                    if (filename.StartsWith(startpath))
                    {
                        string dir = Path.GetDirectoryName(filename).Substring(startpath.Length).Trim(' ', '\\');
                        string[] split = dir.Split('\\');
                        if (count > split.Length)
                        {
                            count = split.Length;
                            result = filename;
                        }
                    }
                }

                return result;
            }

            /// <summary>
            /// FindFileNames returns a List of filenames for the path branches.
            /// </summary>
            /// <param name="path">start path</param>
            /// <param name="name"></param>
            /// <param name="fileList"></param>
            public static void FindFileNames(string path, string name, ref List<string> fileList)
            {
                string filename = Path.Combine(path, name);
                if (File.Exists(filename))
                    fileList.Add(filename);

                foreach (string dir in Directory.GetDirectories(path))
                {
                    FindFileNames(dir, name, ref fileList);
                }
            }

            /// <summary>
            /// FindDirectoryNames searches for subdirs in dirs until found
            /// </summary>
            /// <param name="path">start directory</param>
            /// <param name="dirname">subdir</param>
            /// <param name="forward">search downwards</param>
            /// <returns></returns>
            public static string FindDirectoryName(string path, string dirname, bool forward)
            {
                // A hit at the start level returns the found subdirectory path, as deeper hits
                // do, so both cases return the same kind of path.
                string newPath = Path.Combine(path, dirname);
                if (Directory.Exists(newPath))
                    return newPath;

                if (forward)        // follow downwards
                {
                    foreach (string dir in Directory.GetDirectories(path))
                    {
                        newPath = Path.Combine(dir, dirname);
                        if (Directory.Exists(newPath))
                            return newPath;

                        // The search is depth first; a direct child containing dirname is checked
                        // before descending into it.
                        newPath = FindDirectoryName(dir, dirname, forward);
                        if (newPath != "")
                            return newPath;
                    }
                }
                else                // go upwards
                {
                    // Upwards search climbs through parents until the root, where GetParent
                    // returns null and "" is returned.
                    DirectoryInfo parent = Directory.GetParent(path);
                    if (parent != null)
                    {
                        newPath = FindDirectoryName(parent.FullName, dirname, forward);
                        if (newPath != "")
                            return newPath;
                    }
                }
                return "";  // not found
            }

            /// <summary>
            /// GetDriveLetter returns the first 2 or 3 letters of a path
            /// </summary>
            /// <param name="path"></param>
            /// <returns></returns>
            public static string GetDriveLetter(string path)
            {
                if (String.IsNullOrEmpty(path))
                    return "";
                if (!Path.IsPathRooted(path))
                    return "";
                // UNC paths have no drive letter and yield "".
                if (path.StartsWith(@"\\"))
                    return "";
                var root = Directory.GetDirectoryRoot(path);

                char Separator = Path.DirectorySeparatorChar;

                // Example: "c:\data\x.txt" has root "c:\" and gives "c:".
                return root.Replace(Separator.ToString(), ""); //replace slash
            }

            class mappedDriveInfo
            {
                public string driveLetter;
                public string path;
            }

            /// <summary>
            /// Cache of drive letter to expanded path, shared by all callers for the process
            /// lifetime; it has no lock.
            /// </summary>
            static List<mappedDriveInfo> mappedDrives = new List<mappedDriveInfo>();

            /// <summary>
            /// GetExpandedPath expands a Path
            /// for example f: = C:\Users\someone\OneDrive
            /// </summary>
            /// <param name="path">path to be expanded</param>
            /// <returns></returns>
            public static string GetExpandedPath(string path)
            {
                string ret = "";
                string driveLetter = GetDriveLetter(path).ToUpper();
                if (String.IsNullOrEmpty(driveLetter))
                    return path;

                driveLetter = driveLetter.ToUpper();
                mappedDriveInfo info = mappedDrives.FirstOrDefault(x => x.driveLetter == driveLetter);

                if (info != null)   // use existing net transfer
                {
                    // The drive prefix is replaced by the cached path. Example: "F:\a.txt" with
                    // cached "srv\share" gives "srv\share\a.txt".
                    return (info.path + path.Substring(driveLetter.Length));
                }

                ret = GetMappedDriveFullPath(driveLetter);

                if (String.IsNullOrEmpty(ret))
                    return path;

                mappedDriveInfo m = new mappedDriveInfo() { driveLetter = driveLetter, path = ret };
                // Letters that are not mapped are cached too, with the letter itself as path, so
                // net is only started once per letter.
                mappedDrives.Add(m);

                // When net gave no remote name, GetMappedDriveFullPath returned the letter itself,
                // and the path is returned unchanged.
                if (ret == driveLetter)
                    return path;

                return (m.path + path.Substring(m.driveLetter.Length));
            }

            static string processOutput = "";

            /// <summary>
            /// get path for driveletter via net comand
            /// </summary>
            /// <param name="mappedDriveLetter"></param>
            /// <returns></returns>
            private static string GetMappedDriveFullPath(string mappedDriveLetter)
            {
                // processOutput is a static buffer, so concurrent calls would mix their output.
                processOutput = "";
                Process process = new Process();
                process.StartInfo.FileName = "net";
                process.StartInfo.Arguments = "use " + mappedDriveLetter;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.OutputDataReceived += new DataReceivedEventHandler(ProcessOutputHandler);
                process.ErrorDataReceived += new DataReceivedEventHandler(ProcessOutputHandler);
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                // WaitForExit blocks the caller until net ends; the asynchronous readers collect
                // both streams meanwhile.
                process.WaitForExit();
                process.OutputDataReceived -= new DataReceivedEventHandler(ProcessOutputHandler);
                process.ErrorDataReceived -= new DataReceivedEventHandler(ProcessOutputHandler);
                if (!String.IsNullOrEmpty(processOutput))
                {
                    // Parsing depends on the English "Remote name" label in the net output; other
                    // output yields the letter back.
                    string key = "Remote name";
                    int count = processOutput.IndexOf(key);
                    if (count > 0)
                    {
                        count += key.Length;
                        int endString = processOutput.IndexOf("\r", count);
                        if (endString > 0)
                        {
                            string MappedDrive = processOutput.Substring(count, endString - count).Trim();
                            if (MappedDrive.StartsWith(@"\\"))
                            {
                                // The leading server part is removed. Example: "\\srv\c$\data"
                                // becomes "c$\data", and then "c:\data".
                                var xx = MappedDrive.Split(new string[] { @"\" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                xx.RemoveAt(0);
                                MappedDrive = String.Join(@"\", xx);
                            }
                            // Every "$" is turned into ":", not only an administrative share
                            // suffix.
                            MappedDrive = MappedDrive.Replace(@"$", ":");
                            return MappedDrive;
                        }
                    }
                }
                return mappedDriveLetter;
            }
            /// <summary>
            /// subroutine to capture the output of net command 
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private static void ProcessOutputHandler(object sender, System.Diagnostics.DataReceivedEventArgs e)
            {
                if (e.Data != null)
                    processOutput = processOutput + e.Data + "\r\n";
            }
        }
        #endregion

        #region Debug

        public static class Debug
        {
            /// <summary>
            /// GetCallStack selects the StackTrace and returns only the parts which include the 
            /// application name. This name can occur multiple (same assembly or library) 
            /// </summary>
            /// <param name="title"></param>
            /// <returns></returns>
            public static string GetCallStack(string title)
            {
                string ret = "";
                string addtitle = "";

                if (!String.IsNullOrEmpty(title))
                {
                    ret = title + "\r\n";
                    addtitle = "   ";
                }

                // Only stack lines containing the product name are kept; an empty product name
                // would match every line.
                string appname = System.Windows.Forms.Application.ProductName;

                var calls = Environment.StackTrace.ToString().Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries)
                    .Where(x => x.Contains(appname));

                foreach (var call in calls)
                {
                    ret += addtitle + call + "\r\n";
                }
                return ret;
            }


            /// <summary>
            /// GetAssignedEvents returns the event of a control object
            /// </summary>
            /// <param name="obj">the object to analyse for events</param>
            /// <returns></returns>
            public static List<string> GetAssignedEvents(object obj)
            {
                var ret = new List<string>();

                // Reads the non-public Events property of Component; obj must be non-null and
                // expose it, or pi is null and GetValue throws.
                PropertyInfo pi = obj.GetType().GetProperty("Events", BindingFlags.NonPublic
                    | BindingFlags.Instance | BindingFlags.Static);

                EventHandlerList evtHandlerList = pi.GetValue(obj, null) as EventHandlerList;
                ret.AddRange(getUnderlyingEvents(obj, obj.GetType(), evtHandlerList));
                return ret;
            }

            /// <summary>
            /// getUnderlyingEvents 
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="objectType"></param>
            /// <param name="eventHandlerList"></param>
            /// <returns></returns>
            private static List<string> getUnderlyingEvents(object sender, Type objectType, EventHandlerList eventHandlerList)
            {
                var ret = new List<string>();

                List<FieldInfo> fieldInfoList = objectType.GetFields().ToList();
                // Public fields of any kind plus non-public static fields, where Windows Forms
                // keeps its event key objects.
                fieldInfoList.AddRange(objectType.GetFields(BindingFlags.Static | BindingFlags.NonPublic).ToList());

                foreach (FieldInfo fieldInfo in fieldInfoList)
                {
                    object obj = fieldInfo.GetValue(sender);

                    if (obj is Delegate)
                    {
                        Delegate objDelegate = (Delegate)obj;
                        var delegates = objDelegate.GetInvocationList();
                        foreach (Delegate d in delegates)
                        {
                            ret.Add(fieldInfo.Name + " -> " + d.GetMethodInfo().Name);
                        }
                    }
                    // Each field value is also tried as a key into the handler list, which finds
                    // handlers stored under static event keys.
                    Delegate eventHandlerDelegate = eventHandlerList[obj];
                    if (eventHandlerDelegate != null)
                    {
                        Delegate[] delegates = eventHandlerDelegate.GetInvocationList();
                        foreach (Delegate d in delegates)
                        {
                            ret.Add(fieldInfo.Name + " -> " + d.GetMethodInfo().Name);
                        }
                    }
                }

                // Recursion walks base types and stops after Control, so keys declared in
                // Component and Object are not visited.
                if (objectType.BaseType != null && objectType != typeof(Control))
                    ret.AddRange(getUnderlyingEvents(sender, objectType.BaseType, eventHandlerList));
                return ret;
            }
        }
        #endregion
    }
}
