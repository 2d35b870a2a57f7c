using UnityEngine;

public class DeviceSpecificationCheck : MonoBehaviour {

	public int[] memorySize;
	string[] qualityNames;
	
	public int GPU ;
	public int RAM ;
	public int shadoes;

	public static int currentQualityIndex;

	void Start(){
		if (!StaticVariables.onlyOnce) {

			qualityNames = QualitySettings.names;

			RAM = StaticVariables.SystemMemorySize = SystemInfo.systemMemorySize;
			GPU = StaticVariables.videoGraphicsMemorySize =SystemInfo.graphicsMemorySize;
			StaticVariables.supportShadows = SystemInfo.supportsShadows;

			currentQualityIndex = 0;
			// Calculate the index of the hightest quality that fits into the current amount of system memory
			for (int q = 0; q < Mathf.Min (qualityNames.Length,memorySize.Length); q++) {
				// Counts thresholds exceeded in order; e.g. thresholds {1024,2048,4096} with six
				// levels: 3000 MB gives level 2, 5000 MB level 3.
				if (StaticVariables.SystemMemorySize  > memorySize [q]) {
					if (currentQualityIndex < qualityNames.Length-1) {
						currentQualityIndex++;
					}

				}
				else 
					break;
			}
			QualitySettings.SetQualityLevel (currentQualityIndex, true);
			// Set only after applying, so later runs of Start skip detection and keep the chosen
			// level.
			StaticVariables.onlyOnce = true;
		}
	}
}
