/*
 * Names workflow status ids. Each member's value equals the number at the end of its name, so
 * (int)WorkFlowStatus.Approved_168 yields 168.
 */
namespace LanroMex.Models
{
    /// <summary>
    /// Workflow status ids (MasterWorkFlowStatus); each member name ends with its id.
    /// </summary>
    public enum WorkFlowStatus
    {
        Amend_Appoved_122 = 122,
        New_Approved_124 = 124,
        Invoice_Initiated_152 = 152,
        Invoice_Detail_Saved_154 = 154,
        Invoice_Uploaded_156 = 156,
        Invoice_Forwarded_158 = 158,
        Forwarded_Credit_Controller_160 = 160,
        Forwarded_CF_162 = 162,
        Forwarded_GroupHead_164 = 164,
        Forwarded_CFO_166 = 166,
        Approved_168 = 168,
        Rejected_170 = 170,
        Forwarded_From_Credit_Controller_174 = 174,
        Forwarded_From_CF_176 = 176,
        Forwarded_From_GH_178 = 178,
        Forwarded_From_CFO_180 = 180,
        /// <summary>
        /// Approved_182 is a different status from Approved_168, and the two values do not compare
        /// equal.
        /// </summary>
        Approved_182 = 182,
        Payment_Received_224 = 224,
        Partial_Payment_246 = 246
    }
}
