/*
 * Measures the time spent in named code sections with the real-time clock and logs a summary every
 * fixed number of frames. Callers bracket code with StartSection and EndSection under one string
 * id, and EndSection adds to a running total and call count. UpdateProfiler, run once per frame,
 * tracks the longest frame, keeps the per-section times of that frame, then prints and can reset.
 * Initialize must run first, because it creates the dictionaries and enables UpdateProfiler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VD_Profiler : VD_Manager
{
    /// <summary>
    /// Set in Awake, so it is available as soon as the object is instantiated.
    /// </summary>
    public static VD_Profiler Instance;

    public bool activateProfiler = true;
    public int numberOfFramesBetweenPrints = 1000;
    public bool resetTimeEachPrint;
    public bool profileMaxDeltaTime = true;
    public float minPercToPrint = 0.5f;
    public bool discardMinimals;
    public bool showDeltaTimeEachFrame;
    
    bool printedResultsFrame;
    float maxDeltaTime;
    float minDeltaTime;
    int frameCount;
    float elapsedTimeAtLastReset;
    /// <summary>
    /// Per-section time summed within the current frame; it is copied into profiledAtMaxDeltaTime
    /// when that frame beats the maximum.
    /// </summary>
    Dictionary<string, float> lastFramesMaxDeltaTime;
    Dictionary<string, float> profiledAtMaxDeltaTime;
    Dictionary<string, float> profiledTotalTime;
    Dictionary<string, float> profiledTimeEnd;
    Dictionary<string, float> profiledTimeStart;
    Dictionary<string, int> profiledNumberCalls;

    void Awake()
    {
        Instance = this;
    }

    public override void Initialize()
	{
        base.Initialize();

        frameCount = 0;
        elapsedTimeAtLastReset = Time.realtimeSinceStartup;

        profiledTotalTime = new Dictionary<string, float>();
        profiledTimeEnd = new Dictionary<string, float>();
        profiledTimeStart = new Dictionary<string, float>();
        profiledAtMaxDeltaTime = new Dictionary<string, float>();
        lastFramesMaxDeltaTime = new Dictionary<string, float>();
        profiledNumberCalls = new Dictionary<string, int>();
        
        canStartUpdating = true;
        printedResultsFrame = false;
        ResetAllCounters();
    }

    /// <summary>
    /// A second call before EndSection overwrites the start, so only the latest start counts.
    /// </summary>
    public void StartSection(string id)
    {
        if (activateProfiler)
        {
            profiledTimeStart[id] = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// Needs an earlier StartSection with the same id; otherwise the start lookup throws
    /// KeyNotFoundException. Example: a start at 10.00 s and an end at 10.02 s add 0.02 s to the
    /// total and one call.
    /// </summary>
    public void EndSection(string id)
    {
        if (activateProfiler)
        {
            profiledTimeEnd[id] = Time.realtimeSinceStartup;

            if (profiledTotalTime.ContainsKey(id))
            {
                profiledTotalTime[id] += profiledTimeEnd[id] - profiledTimeStart[id];
                profiledNumberCalls[id]++;
            }
            else
            {
                profiledTotalTime[id] = profiledTimeEnd[id] - profiledTimeStart[id];
                profiledNumberCalls[id] = 1;
            }
            
            if (profileMaxDeltaTime)
            {
                lastFramesMaxDeltaTime[id] = (lastFramesMaxDeltaTime.ContainsKey(id) ? lastFramesMaxDeltaTime[id] : 0.0f) + profiledTimeEnd[id] - profiledTimeStart[id];
            }
        }
    }
    
    public void UpdateProfiler()
    {
        // Until Initialize sets canStartUpdating, the method does nothing.
        if (!canStartUpdating)
        {
            return;
        }

        if (activateProfiler)
        {
            if (showDeltaTimeEachFrame)
            {
                Debug.Log("deltaTime: " + Time.deltaTime);
            }
            if (profileMaxDeltaTime)
            {
                // A frame longer than any since the last reset snapshots the current per-section
                // times. The frame right after a print is skipped, since the print's logging and
                // forced collection fall inside it.
                if (maxDeltaTime < Time.deltaTime && !printedResultsFrame)
                {
                    profiledAtMaxDeltaTime.Clear();
                    foreach (KeyValuePair<string, float> kvp in lastFramesMaxDeltaTime)
                    {
                        profiledAtMaxDeltaTime[kvp.Key] = kvp.Value;
                    }
                    maxDeltaTime = Time.deltaTime;
                    if (showDeltaTimeEachFrame)
                    {
                        Debug.Log("NEW maxDeltaTime: " + maxDeltaTime);
                    }
                }
                printedResultsFrame = false;
                
                if (minDeltaTime > Time.deltaTime && !printedResultsFrame)
                {
                    minDeltaTime = Time.deltaTime;
                }
                
                // Only ids that were ever started are cleared, ready for the next frame's sums.
                foreach (KeyValuePair<string, float> kvp in profiledTimeStart)
                {
                    lastFramesMaxDeltaTime[kvp.Key] = 0.0f;
                }
            }

            frameCount++;
            // Example: with the default of 1000, the profiler prints at frames 1000, 2000 and so
            // on.
            if (frameCount % numberOfFramesBetweenPrints == 0)
            {
                PrintStatus();
                if (resetTimeEachPrint)
                {
                    ResetAllCounters();
                }
            }
        }
    }

    /// <summary>
    /// Zeroes totals and counts for every started id but keeps the keys; minDeltaTime restarts at
    /// 100 so the first real frame replaces it.
    /// </summary>
    void ResetAllCounters()
    {
        elapsedTimeAtLastReset = Time.realtimeSinceStartup;
        foreach (KeyValuePair<string, float> kvp in profiledTimeStart)
        {
            profiledTotalTime[kvp.Key] = 0.0f;
            profiledNumberCalls[kvp.Key] = 0;
        }

        maxDeltaTime = 0.0f;
        minDeltaTime = 100.0f;
    }

    void PrintStatus()
    {
        printedResultsFrame = true;
        Debug.Log("---Profiler---framecount: " + frameCount + " elapsedTime: " + (Time.realtimeSinceStartup - elapsedTimeAtLastReset) + " --------------------------------------------------");
        foreach (KeyValuePair<string, float> kvp in profiledTotalTime)
        {
            // Share of wall time since the last reset. Example: 0.5 s over 20 s reads 2.5 pc,
            // which passes minPercToPrint 0.5 when discardMinimals is on; 0.4 pc would be hidden.
            float percentageOfTimeUsed = kvp.Value / (Time.realtimeSinceStartup - elapsedTimeAtLastReset) * 100.0f;
            if (!discardMinimals)
            {
                Debug.Log("       " + kvp.Key + " - " + percentageOfTimeUsed + " pc  elapsedTime " + kvp.Value + " calls: " + profiledNumberCalls[kvp.Key]);
            }
            else
            {
                if (percentageOfTimeUsed > minPercToPrint)
                {
                    Debug.Log("       " + kvp.Key + " - " + percentageOfTimeUsed + " pc  elapsedTime " + kvp.Value + " calls: " + profiledNumberCalls[kvp.Key]);
                }
            }
        }
        Debug.Log("...");
        if (profileMaxDeltaTime)
        {
            Debug.Log("       ***MAXDELTATIME " + maxDeltaTime + " MAXDELTATIME***");
            foreach (KeyValuePair<string, float> kvp in profiledAtMaxDeltaTime)
            {
                // Share of the slowest frame instead: 0.01 s in a 0.05 s frame reads 20 pc.
                float percentageOfTimeUsed = kvp.Value / maxDeltaTime * 100.0f;
                if (!discardMinimals)
                {
                    Debug.Log("       " + kvp.Key + " - " + percentageOfTimeUsed + " pc  elapsedTime " + kvp.Value);
                }
                else
                {
                    if (percentageOfTimeUsed > minPercToPrint)
                    {
                        Debug.Log("       " + kvp.Key + " - " + percentageOfTimeUsed + " pc  elapsedTime " + kvp.Value);
                    }
                }
            }
            Debug.Log("       ***MAXDELTATIME " + maxDeltaTime + " MAXDELTATIME***");
            
            Debug.Log("       ***MIN " + minDeltaTime + " MIN***");
        }
        // GetTotalMemory(true) forces a collection before measuring; dividing by 1048576 gives
        // megabytes.
        Debug.Log("Total allocated memory : " + (GC.GetTotalMemory(true) / 1048576.0f) + " Mb");
    }
}
