/*
 * Starts Backtrace error reporting once the MainComponent signals that app initialization has
 * finished, tagging reports with editor and build attributes.
 */
using System.Collections.Generic;
using Backtrace.Unity;
using Backtrace.Unity.Model;
using Carbon.Core.Diagnostics;
using Game.Application;
using UnityEngine;

public class BacktraceManager : MonoBehaviour
{
    public BacktraceConfiguration configuration;
    public MainComponent mainComponent;
    public BacktraceClient backtraceClient;
    
    private void Awake()
    {
       // Client creation waits for InitCompleted, so mainComponent must be assigned before Awake
       // runs.
       mainComponent.InitCompleted += OnAppInitComleted;
    }

    private void OnAppInitComleted()
    {
        var attributes = new Dictionary<string, string>();
        attributes.Add("IsEditor", Application.isEditor.ToString());
        attributes.Add("BuildName", BuildInfo.BuildName);
        attributes.Add("Configuration", BuildInfo.Configuration);

        // The created client is kept in the public field.
        backtraceClient = BacktraceClient.Initialize(configuration, attributes, "BacktraceClient");
    }
}
