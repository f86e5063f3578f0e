using System;
using System.IO;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Common;

namespace ShowManager.Client.Model
{
    /// <summary>
    /// A local event file with the event's ID and date read from it.
    /// </summary>
    public class EventFileModel
    {
        public EventFileModel(FileInfo eventFileInfo)
        {
            EventFileInfo = eventFileInfo;
            var show = FileHelper.DeSerializeZipFileToObject<EventExport>(eventFileInfo.FullName).Show;
            EventID = show.ShowID;
            EventDate = show.ShowDate;
        }

        public FileInfo EventFileInfo { get; }
        public int EventID { get; }
        public DateTime EventDate { get; }
    }
}
