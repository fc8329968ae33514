// Stand-in for Shapes, the immediate-mode renderer: Draw writes what it would draw to the console.
using System;
using UnityEngine;

namespace Shapes
{
    public enum LineGeometry
    {
        Volumetric3D
    }

    public enum ThicknessSpace
    {
        Pixels
    }

    public static class Draw
    {
        public static LineGeometry LineGeometry;
        public static ThicknessSpace ThicknessSpace;
        public static float Thickness;
        public static Color Color;

        public static void Arc(Vector3 pos, Vector3 normal, float radius, float angleRadStart, float angleRadEnd)
        {
            Console.WriteLine($"Shapes: arc at {pos} normal {normal} radius {radius} from {angleRadStart} to {angleRadEnd} rad in {Color}, {Thickness} {ThicknessSpace} {LineGeometry}");
        }
    }
}
