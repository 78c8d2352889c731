/*
 * Groups one upgrade's value bounds, current value and cost values. T is int or float as used in
 * PlayerData. The constructor stores the twelve arguments in order and does not check that current
 * lies between min and max.
 */
using System;
using UnityEngine;

[Serializable]
public struct UpgradeData<T>
{
    public T min;
    public T max;
    public T step;
    public T stepStep;
    public T currentMax;
    public T adjustStep;
    public T current;
    public uint reqLv;
    public ulong reqMoney;
    public ulong moneyStep;
    public int moneyStepStep;
    /// <summary>
    /// Every PlayerData default starts this counter at 0.
    /// </summary>
    public int times;

    public UpgradeData(T min, T max, T step, T stepStep, T currentMax, T adjustStep, T current, uint reqLv, ulong reqMoney, ulong moneyStep, int moneyStepStep, int times)
    {
        this.min = min;
        this.max = max;
        this.step = step;
        this.stepStep = stepStep;
        this.currentMax = currentMax;
        this.adjustStep = adjustStep;
        this.current = current;
        this.reqLv = reqLv;
        this.reqMoney = reqMoney;
        this.moneyStep = moneyStep;
        this.moneyStepStep = moneyStepStep;
        this.times = times;
    }
}
