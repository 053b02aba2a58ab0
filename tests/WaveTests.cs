/*
 * Runs the wave of the "run" scene after take-off, and reads the wave mesh's own fields such as
 * __vertices and __nbLines directly. The mesh tests also build bare grids in the "wave" scene, and
 * the last test writes a wave file under Resources and removes it afterwards.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class WaveTests : GameplayTest
{
	[Fact]
	public void WaveBreaksAlongItsLineWithItsMeshFoamTubesAndSpits()
	{
		StartScene("run");
		TakeOff();
		YRWaveCtrl wave = Controller.waveCtrl;
		YRWaveMeshCtrl mesh = GameObject.Find("WaveMesh").GetComponent<YRWaveMeshCtrl>();
		ParticleEmitter crests = GameObject.Find("Environment/LightCretes").particleEmitter;
		ParticleEmitter explosions = GameObject.Find("Environment/WaveParticles/LightExplosions").particleEmitter;
		ParticleEmitter spit = GameObject.Find("Particules_Spit_1").particleEmitter;
		float line = wave.getYDeferlement();
		// One vertex, picked at index 20 * __nbLines + 10; its height is kept to show afterwards
		// that the mesh moved.
		float top = mesh.__vertices[20 * mesh.__nbLines + 10].y;

		bool tube = false, spitting = false;
		// Up to 900 frames; tube and spitting are kept once seen, with |=, since each may hold for
		// only some frames, while the explosions must have particles on the frame that ends the
		// wait.
		Assert.True(RunUntil(() =>
		{
			tube |= wave.tubeSections.Contains(true);
			spitting |= spit.emit;
			return tube && spitting && explosions.particleCount > 0;
		}, 900));

		// The breaking line has moved to a lower y than at take-off.
		Assert.True(wave.getYDeferlement() < line);
		Assert.NotEqual(top, mesh.__vertices[20 * mesh.__nbLines + 10].y);
		Assert.True(crests.particleCount > 0);
	}

	[Fact]
	public void FacesAreLookedUpOnlyInsideTheMesh()
	{
		StartScene("run");
		TakeOff();
		YRWaveCtrl wave = Controller.waveCtrl;
		Assert.NotNull(wave.GetProjectedFace(new Vector3(0.3f, 0.2f, 0f)));
		// past the last column, and above the top of the last column: no face
		Assert.Null(wave.GetProjectedFace(new Vector3(0.4f, 0.5f, -5.7f)));
		Assert.Null(wave.GetProjectedFace(new Vector3(0.4f, 100f, -5.2f)));
		// just past the last column or in front of the first one: the edge's face
		Assert.True(wave.GetFace(new Vector3(10f, 0.2f, -5.5f)).getCenter().z < -4.9f);
		Assert.True(wave.GetFace(new Vector3(10f, 0.2f, 5.6f)).getCenter().z > 5.1f);
		// None of the lookups at the edges may log "empty space".
		Assert.DoesNotContain("empty space", Log.ToString());
	}

	// Grids of other sizes than 40 x 50, as the inspector may set them: faces up to the last column but one, none
	// in the last.
	[Fact]
	public void FacesOfGridsOfOtherSizesStayInsideTheirMesh()
	{
		List<YRWaveMeshCtrl> meshes = new List<YRWaveMeshCtrl>();
		// Two grids, of 60 and 20 columns, each with its decoy filter, are added in the scene's
		// setup callback; the same two points are then asked of both.
		Host.StartScene("wave", () =>
		{
			foreach (int columns in new[] { 60, 20 })
			{
				Add<MeshFilter>("Grid" + columns);
				YRWaveMeshCtrl mesh = Add<YRWaveMeshCtrl>("Grid" + columns);
				mesh.meshDecoyFilter = Add<MeshFilter>("Decoy" + columns);
				mesh.__nbColumns = columns;
				meshes.Add(mesh);
			}
		});
		foreach (YRWaveMeshCtrl mesh in meshes)
		{
			Assert.NotNull(mesh.WorldToProjectedFace(new Vector3(3f, 0f, 1.5f)));
			Assert.Null(mesh.WorldToProjectedFace(new Vector3(3f, 0f, 0.5f)));
		}
	}

	[Fact]
	public void WaveComesFromItsResourceFileElseSuperSuck()
	{
		// The file holds wave 3's text, so reading "TestWave" must give it back; an unknown name
		// gives wave 0's text, and wave 99 gives an empty string. The finally removes the file so
		// that no other test finds it.
		string file = Path.Combine(Resources.Folder, "Waves", "TestWave.txt");
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, YRXMLWaves.getXMLWave(3));
		try
		{
			Assert.NotEmpty(YRXMLWaves.getXMLWave(3));
			Assert.Equal(YRXMLWaves.getXMLWave(3), YRXMLWaves.getXMLWaveFromFile("TestWave"));
			Assert.Equal(YRXMLWaves.getXMLWave(0), YRXMLWaves.getXMLWaveFromFile("NoSuchWave"));
			Assert.Equal(string.Empty, YRXMLWaves.getXMLWave(99));
		}
		finally
		{
			File.Delete(file);
		}
	}
}
