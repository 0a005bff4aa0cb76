/*
 * Plain data holder that pairs a fixed and a current float for speed, frequency, heat energy and
 * heat cooling rate.
 */
using UnityEngine;

public class BigShooterData
{
    public float fixBigSpeed;
    public float curBigSpeed;
    public float fixBigFreq;
    public float curBigFreq;
    public float fixBigHeatEnergy;
    public float curBigHeatEnergy;
    public float fixBigHeatEnergyCoolRate;
    public float curBigHeatEnergyCoolRate;
}
