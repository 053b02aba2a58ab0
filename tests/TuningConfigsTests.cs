using System.Reflection;
using UnityEngine;
using Xunit;

public class TuningConfigsTests : GameTest
{
	// A tuner's values in every section, the export, then each section's JSON read into a fresh section: it
	// holds the same values (its own export is the same text).
	[Fact]
	public void ExportedSectionsReadBackToTheSameValues()
	{
		Player("tools/configs").Start();
		GlobalConfigs configs = Object.FindObjectOfType<GlobalConfigs>();
		GlobalConfigSection[] sections = configs.GetComponentsInChildren<GlobalConfigSection>();
		Assert.Equal(10, sections.Length);
		foreach (GlobalConfigSection section in sections)
			foreach (FieldInfo field in section.GetType().GetFields())
			{
				if (field.FieldType == typeof(float)) field.SetValue(section, (float)field.GetValue(section) + 1.5f);
				if (field.FieldType == typeof(int)) field.SetValue(section, (int)field.GetValue(section) + 2);
				if (field.FieldType == typeof(Vector3)) field.SetValue(section, (Vector3)field.GetValue(section) + Vector3.one);
			}

		Host.Call(() => configs.SendMessage("ExportConfigs"));

		Assert.Contains("[Log] UNAVAILABLE", Log.ToString());
		foreach (GlobalConfigSection section in sections)
		{
			string json = section.ToJson().print(true);
			GlobalConfigSection copy = (GlobalConfigSection)new GameObject().AddComponent(section.GetType());
			copy.InitFromJson(JSONObject.Create(json));
			Assert.Equal(json, copy.ToJson().print(true));
		}
	}
}
