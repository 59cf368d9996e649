/*
 * One employee document carrying both raw bytes in DocBinaryData and a text PDFBaseData field. It
 * also holds a path, file type, Action, role and a list of EmpDocuments names.
 */
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.HR
{
    public class EmpDocument
    {
        public int Id { get; set; }
        public string EmployeeId { get; set; }
        public string DocName { get; set; }
        public byte[] DocBinaryData { get; set; }
        public string Path { get; set; }
        public string FileType { get; set; }
        public string PDFBaseData { get; set; }
        public string Action { get; set; }
        public int RoleId { get; set; }
        public List<EmpDocuments> EmpDocumentslst { get; set; }
    }
}
