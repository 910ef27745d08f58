using System.Runtime.InteropServices;

namespace GBI1COM
{
    /// <summary>
    /// The I1 facade that tills call (as a COM object on Windows): each call takes the request XML and
    /// returns the response XML of I1XML.
    /// </summary>
    [ComVisible(true)]
    [Guid("5B0C3E2A-7D41-4F7B-9C1E-2A6D8E4F1B37")]
    [ProgId("GBI1COM.I1COM")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class I1COM
    {
        public I1COM()
        {
        }

        public string IssueCheque(string xml)
        {
            return I1XML.DataClassIssue.ISSUE(xml);
        }

        public string VoidCheque(string xml)
        {
            return I1XML.DataClassVoid.VOID(xml);
        }

        public string ReissueCheque(string xml)
        {
            return I1XML.DataClassReissue.REISSUE(xml);
        }

        public string ReprintLastCheque(string xml)
        {
            return I1XML.DataReprint.Reprint(xml);
        }

        public string EligibilityDetection(string xml)
        {
            return I1XML.DataEliligibilityDetection.EligibilityDetection(xml);
        }
    }
}
