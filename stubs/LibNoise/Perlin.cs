// Stand-in for the LibNoise Perlin generator that RandomLevelGenerator uses: gradient noise summed
// over 6 octaves (frequency 1, lacunarity 2, persistence 0.5, seed 0), about -1..1.
using System;
using UnityEngine;

namespace LibNoise.Unity.Generator
{
	public class Perlin
	{
		static readonly int[,] Gradients = {
			{ 1, 1, 0 }, { -1, 1, 0 }, { 1, -1, 0 }, { -1, -1, 0 }, { 1, 0, 1 }, { -1, 0, 1 },
			{ 1, 0, -1 }, { -1, 0, -1 }, { 0, 1, 1 }, { 0, -1, 1 }, { 0, 1, -1 }, { 0, -1, -1 } };

		/// <summary>
		/// Octave count, frequency, lacunarity, persistence and seed are fixed here, while the
		/// library's Perlin generator exposes them as settable properties.
		/// </summary>
		public double GetValue(Vector3 position)
		{
			double x = position.x, y = position.y, z = position.z, value = 0, amplitude = 1;
			for (int octave = 0; octave < 6; octave++)
			{
				value += Noise(x, y, z, octave) * amplitude;
				x *= 2;
				y *= 2;
				z *= 2;
				amplitude *= 0.5;
			}
			return value;
		}

		static double Noise(double x, double y, double z, int seed)
		{
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y), z0 = (int)Math.Floor(z);
			double fx = x - x0, fy = y - y0, fz = z - z0;
			double sx = Fade(fx), sy = Fade(fy), sz = Fade(fz);
			double[] edge = new double[4];
			for (int i = 0; i < 4; i++)
			{
				int dy = i & 1, dz = i >> 1;
				edge[i] = Lerp(Corner(x0, y0 + dy, z0 + dz, seed, fx, fy - dy, fz - dz),
					Corner(x0 + 1, y0 + dy, z0 + dz, seed, fx - 1, fy - dy, fz - dz), sx);
			}
			return Lerp(Lerp(edge[0], edge[1], sy), Lerp(edge[2], edge[3], sy), sz);
		}

		static double Fade(double t) { return t * t * t * (t * (t * 6 - 15) + 10); }

		static double Lerp(double a, double b, double t) { return a + (b - a) * t; }

		// The dot product of the lattice point's pseudo-random gradient with the offset from it.
		static double Corner(int ix, int iy, int iz, int seed, double dx, double dy, double dz)
		{
			uint h = (uint)(ix * 73856093 ^ iy * 19349663 ^ iz * 83492791 ^ seed * 2654435761);
			h ^= h >> 13;
			h *= 0x5bd1e995;
			h ^= h >> 15;
			int g = (int)(h % 12);
			return Gradients[g, 0] * dx + Gradients[g, 1] * dy + Gradients[g, 2] * dz;
		}
	}
}
