/*
 * Holds named documents with a path and content kept as a string. SamplePictureData pairs a list
 * of such documents with one selected document.
 */
using System.Web.Mvc;
using System.Collections.Generic;

namespace LanroMex.Models
{
    public class SamplePicture
    {
        public string DocName { get; set; }
        public string DocBinaryData { get; set; }
        public string Path { get; set; }
    }

    public class SamplePictureData
    {
        public List<SamplePicture> doclst { get; set; }
        public SamplePicture spdata { get; set; }
    }
}
