/*
 * Partial purchase business-layer class; this part only keeps the exception logger passed to its
 * constructor, for the class's other parts to use.
 */
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using TalvaroTestApplication.Utilities;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class PurchaseBusinessLayer : IPurchaseBusinessLayer
    {
        private readonly INLogHelper _logHelper;

        public PurchaseBusinessLayer(INLogHelper logHelper)
        {
            _logHelper = logHelper;
        }
    }
}
