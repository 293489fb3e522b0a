/*
 * Draws one editor gizmo of a chosen shape at a point. Cubes take size as edge length and spheres
 * as diameter, so size 2 gives a 2-unit cube or a sphere of radius 1.
 */
using UnityEngine;


namespace ExitGames.Client.GUI
{
    public class GizmoTypeDrawer
    {
        


        public static void Draw(Vector3 center, GizmoType type, Color color, float size)
        {
            // Gizmos.color is shared state and stays set after the call; an enum value with no
            // case draws nothing.
            Gizmos.color = color;
            switch (type)
            {
                case GizmoType.Cube:
                    Gizmos.DrawCube(center, Vector3.one * size);
                    break;

                case GizmoType.Sphere:
                    Gizmos.DrawSphere(center, size * 0.5f);
                    break;

                case GizmoType.WireCube:
                    Gizmos.DrawWireCube(center, Vector3.one * size);
                    break;

                case GizmoType.WireSphere:
                    Gizmos.DrawWireSphere(center, size * 0.5f);
                    break;
            }
        }
    }
}
