/*
 * Passes a folder to event handlers, which may set IsASampleFolder to false. It starts as true.
 */
using System;
using System.IO;

namespace WcfRawDataReaderClient {
    internal class IsASampleFolderArgs : EventArgs {
        public DirectoryInfo Folder {
            get;
            private set;
        }

        public IsASampleFolderArgs( DirectoryInfo folder ) {
            Folder = folder;
            IsASampleFolder = true;
        }

        public bool IsASampleFolder {
            get;
            set;
        }
    }
}
