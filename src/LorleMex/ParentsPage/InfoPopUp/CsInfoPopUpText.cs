/*
 * Shows build details from PlatformChecker in two text meshes: a dash-joined details line and the
 * svnVersion string. Awake on each mesh's CsTextMeshController runs again after every text change.
 */
using UnityEngine;

using Rs.Utils;

namespace LorleMex.ParentsPage.InfoPopUp
{
    public class CsInfoPopUpText : MonoBehaviour
    {
        [SerializeField] private TextMesh textDetails;
        [SerializeField] private TextMesh textSvn;

		
		public void Initialize()
		{
			var data = PlatformChecker.GetData();
			
			var detailsString = GetDetails(data);
			var svnString = data.svnVersion;
			
			SetText(textDetails, detailsString);
			SetText(textSvn, svnString);
		}


		
		private void SetText(TextMesh textMesh, string textString)
		{
			textMesh.text = textString;
			// Each TextMesh's GameObject needs a CsTextMeshController; otherwise GetComponent
			// yields null here.
			textMesh.GetComponent<CsTextMeshController>().Awake();
		}
		
		private string GetDetails(PlatformChecker.PlatformData platformData)
		{
			var s = string.Empty;
			var c = '-';
			
			// Four platform fields end with '-', then a fixed literal closes the string, e.g.
			// "Android-A-B-C-1.8.12".
			s += platformData.deploymentPlatform.ToString() + c;
			s += platformData.unityVersion + c;
			s += platformData.bundleVersion + c;
			s += platformData.versionFileVersion + c;
			s += "1.8.12";
			
			return s;
		}
    }
}
