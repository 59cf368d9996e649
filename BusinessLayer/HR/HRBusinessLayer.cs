/*
 * Keeps the logging helper passed to the constructor, for use by the other parts of this partial
 * HR class.
 */
using TalvaroLocalApplication.BusinessLayer.Interfaces;
using TalvaroTestApplication.Utilities;

namespace TalvaroLocalApplication.BusinessLayer
{
    public partial class HRBusinessLayer : IHRBusinessLayer
    {
        private readonly INLogHelper _logHelper;

        public HRBusinessLayer(INLogHelper logHelper)
        {
            _logHelper = logHelper;
        }
    }
}
