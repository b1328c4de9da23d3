/*
 * Emits colored particles from one ParticleSystem through a shared EmitParams, and shifts live
 * particles by the scroll amount.
 */
using UnityEngine;

public class ParticleOwner : MonoBehaviour
{
    public ParticleSystem ps;
    ParticleSystem.Particle[] p = new ParticleSystem.Particle[31];
    ParticleSystem.EmitParams param = new ParticleSystem.EmitParams();

    public void Emit(Vector3 pos, Vector3 forward, int amt, Color color)
    {
        param.startColor = color;
        param.position = pos;
        param.applyShapeToPosition = true;
        ps.Emit(param, amt);
    }

    /// <summary>
    /// Reuses whatever position and shape flag the other overload last stored in param.
    /// </summary>
    public void Emit(Color color, int amt) {
        param.startColor = color;
        ps.Emit(param, amt);
    }

    public void SetColor(Color color)
    {
        param.startColor = color;
    }

    public void Offset(Vector3 amt)
    {
        // The buffer holds 31 particles, so at most that many are read and shifted.
        int count = ps.GetParticles(p);
        for (int j= 0; j< count; ++j)
        {
            p[j].position += amt;
        }
        ps.SetParticles(p, count);
    }
}
