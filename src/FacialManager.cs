using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

// Data: text assets under Assets/Resources, one entry a line, fields split by spaces.
// Facial/<model name>.txt: "blink <clip>", "mood <name> <clip>" and "viseme <clip> <weight> <codes...>"
// (the phoneme codes it shows; * stands for every code no other line names).
// Phonemes/<voice clip name>.txt: "<start s> <end s> <code>"; time no line covers is silence.
public class FacialManager
{
	private class Model
	{
		public string blink;
		public Dictionary<string, string> moods = new Dictionary<string, string>();
		public List<string> visemeClips = new List<string>();
		// The codes of one line share its Viseme, so FacialSystem sees them as one viseme.
		public Dictionary<string, Viseme> visemes = new Dictionary<string, Viseme>();
	}

	private class Phoneme
	{
		public float start, end;
		public string code;
	}

	private Dictionary<string, Model> models = new Dictionary<string, Model>();
	private Dictionary<string, List<Phoneme>> phonemes = new Dictionary<string, List<Phoneme>>();

	public void PreloadFacialData(string meshName)
	{
		GetModel(meshName);
	}

	// The visemes are in the model's file too.
	public void PreloadVisemeData(string meshName)
	{
		GetModel(meshName);
	}

	public void PreloadPhonemeData(string clipName)
	{
		GetPhonemes(clipName);
	}

	public string[] GetMoodClips(string meshName)
	{
		return new List<string>(GetModel(meshName).moods.Values).ToArray();
	}

	public string GetMoodClip(string meshName, string mood)
	{
		string clip;
		if (mood != null && GetModel(meshName).moods.TryGetValue(mood, out clip))
			return clip;
		return null;
	}

	public string GetBlinkClip(string meshName)
	{
		return GetModel(meshName).blink;
	}

	public string[] GetVisemeClips(string meshName)
	{
		return GetModel(meshName).visemeClips.ToArray();
	}

	// Null in silence, past the last phoneme, for a clip with no data or a code the model lacks.
	public Viseme GetViseme(string clipName, float time, string meshName)
	{
		foreach (Phoneme p in GetPhonemes(clipName))
		{
			if (time >= p.start && time < p.end)
			{
				Model m = GetModel(meshName);
				Viseme v;
				if (m.visemes.TryGetValue(p.code, out v) || m.visemes.TryGetValue("*", out v))
					return v;
				return null;
			}
		}
		return null;
	}

	// Loaded once; a model with no file gets empty tables.
	private Model GetModel(string meshName)
	{
		Model m;
		if (models.TryGetValue(meshName, out m))
			return m;

		m = models[meshName] = new Model();
		foreach (string[] f in Lines("Facial/" + meshName))
		{
			if (f[0] == "blink")
				m.blink = f[1];
			else if (f[0] == "mood")
				m.moods[f[1]] = f[2];
			else if (f[0] == "viseme")
			{
				Viseme v = new Viseme();
				v.clip = f[1];
				v.weight = float.Parse(f[2], CultureInfo.InvariantCulture);
				m.visemeClips.Add(v.clip);
				for (int i = 3; i < f.Length; i++)
					m.visemes[f[i]] = v;
			}
		}
		return m;
	}

	private List<Phoneme> GetPhonemes(string clipName)
	{
		List<Phoneme> list;
		if (phonemes.TryGetValue(clipName, out list))
			return list;

		list = phonemes[clipName] = new List<Phoneme>();
		foreach (string[] f in Lines("Phonemes/" + clipName))
		{
			Phoneme p = new Phoneme();
			p.start = float.Parse(f[0], CultureInfo.InvariantCulture);
			p.end = float.Parse(f[1], CultureInfo.InvariantCulture);
			p.code = f[2];
			list.Add(p);
		}
		return list;
	}

	// The non-blank lines of a text asset, split into fields; none when there is no such asset.
	private static List<string[]> Lines(string path)
	{
		List<string[]> lines = new List<string[]>();
		TextAsset asset = Resources.Load(path) as TextAsset;
		if (asset == null)
			return lines;

		foreach (string line in asset.text.Split('\n'))
		{
			string[] f = line.Split(new char[] { ' ', '\t', '\r' }, System.StringSplitOptions.RemoveEmptyEntries);
			if (f.Length > 0)
				lines.Add(f);
		}
		return lines;
	}
}
