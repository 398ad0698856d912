/*
 * Shows the partial-count and counting-frequency states of energy measure functions as editable
 * counters, tracks which ones the user changes, and sends those changes to the first connected
 * gateway of Domotica type. The constructor opens a Realm, queries the functions, fills Counters
 * and then subscribes to each counter's property changes. Edits pass through
 * OnCounterPropertyChanged into _modifiedCounters, which drives the accept controls, and
 * SendCommand turns that list into gateway actions. The Realm stays open until Dispose because
 * SendCommand reads the same query again when it builds commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.ExtensionsAndUtils.ByMeLib.ExtensionsAndUtils;
using Realms;
using Swordfish.NET.General;
using ByMeLib.Connections;
using static ByMeLib.Constants.UIMeasure;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using Comm.IPConnector.RequestArgs;
using Comm.Model;
using Widgets.ViewModels;

namespace Widgets.CommonLandscapeView.Energy.ViewModels;

public sealed class ModificaContaimpulsiViewModel : BaseViewModel, IDisposable
{
    private int _listViewWidth;
    private int _listViewRowHeight;
    /// <summary>
    /// Live Realm query over the energy functions. SendCommand reuses it to look up each counter's
    /// commands, so it depends on _realm staying open.
    /// </summary>
    private readonly IQueryable<SystemFunctionData> _energies;
    private readonly Realm _realm;

    public int ListViewWidth
    {
        get => _listViewWidth;
        set => SetProperty(ref _listViewWidth, value);
    }

    public int ListViewRowHeight
    {
        get => _listViewRowHeight;
        set => SetProperty(ref _listViewRowHeight, value);
    }

    public ObservableRangeCollection<Counter> Counters { get; } = new();
    /// <summary>
    /// Counters whose Value was edited, in edit order and without duplicates. SendCommand does not
    /// clear it.
    /// </summary>
    private readonly List<Counter> _modifiedCounters = new();

    public ModificaContaimpulsiViewModel()
    {
        // Get data provider
        _realm = ByMeRealmProvider.GetRealm();
        _energies = Queries.GetEnergyMeasureCounters(_realm);
        SetMeasureEntryCell(_energies.AsRealmCollection());

        // Must run after SetMeasureEntryCell because it subscribes only the counters already in
        // Counters, so counters added later would not be tracked.
        RegisterCounterValuePropertyChanged();
    }

    public new void SetSize(double width, double height)
    {
        base.SetSize(width, height);

        // The cast applies to ButtonHeight before it is doubled. For example, a height of 40.6
        // gives a row height of 80 and a width of (int)176.0 = 176.
        ListViewRowHeight = (int)ByMeButton.ButtonHeight * 2;
        ListViewWidth = (int)(ListViewRowHeight * 2.2);
    }
    
    private void UnregisterCounterValuePropertyChanged()
    {
        Counters.ForEach(c => c.PropertyChanged -= OnCounterPropertyChanged);
    }
    
    private void RegisterCounterValuePropertyChanged()
    {
        Counters.ForEach(c => c.PropertyChanged += OnCounterPropertyChanged);
    }

    private void OnCounterPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        var counter = (Counter)sender!;

        // Each field of a function (its partial count, its counting frequency) is queued once.
        var modifiedCounter = _modifiedCounters.Contains(counter);

        if (e.PropertyName == nameof(Counter.Value) && !modifiedCounter)
        {
            _modifiedCounters.Add(counter);
        }

        // Clearing a value to an empty string takes the counter back out of the queue, but a null
        // value does not.
        if (counter.Value?.Length == 0 && _modifiedCounters.Contains(counter))
        {
            _modifiedCounters.Remove(counter);
        }

        // Only the counts zero and one change the UI. With zero edits the accept button or its
        // top-bar slot is hidden, with one it is shown, and higher counts leave it as it was.
        switch (_modifiedCounters.Count)
        {
            case 0 when IsMts:
                AcceptButtonVisible = false;
                break;
            case 0:
                TopBarVisibilityMask = "10010";
                break;
            case 1 when IsMts:
                AcceptButtonVisible = true;
                break;
            case 1:
                TopBarVisibilityMask = "10011";
                break;
        }
    }
    

    private void SetMeasureEntryCell(IRealmCollection<SystemFunctionData> sender)
    {
        var counters = new List<Counter>();
        foreach (var energy in sender)
        {
            foreach (var state in energy.States)
            {
                var measure = new Counter();
                switch (state.Sfetype)
                {
                    case "SFE_State_PartialCounter":
                    case "SFE_State_GenericPartialCounter":
                    case "SFE_State_ElectricEnergyPartialCounter":
                    case "SFE_State_ThermalEnergyPartialCounter":
                    case "SFE_State_ColdWaterVolumePartialCounter":
                    case "SFE_State_HotWaterVolumePartialCounter":
                    case "SFE_State_GasVolumePartialCounter":
                    case "SFE_State_WindSpeedPartialCounter":
                    case "SFE_State_CountingFrequency":
                        measure.Name = energy.TryGetLocalizedName()!;
                        measure.Value = state.Value;
                        measure.Idsf = energy.Idsf;
                        measure.Sfetype = state.Sfetype;
                        break;
                }

                // States of other types skip the assignments above, and a matching state with a
                // null value is dropped here as well.
                if (measure.Name is not null && measure.Value is not null)
                {
                    counters.Add(measure);
                }
            }
        }

        Counters.ReplaceRange(counters);
    }

    public void SendCommand()
    {
        var actionArgs = new List<ActionArgs>();
        var gateway =
            ConnectionSetupService.Instance.ConnectedGateways
                .FirstOrDefault(g => Gateway.ParseGatewayType(g.Model) == Gateway.GatewayTypes.Domotica);

        _modifiedCounters.ForEach(counter =>
        {
            // The counting frequency goes out as its own command, a partial count as the reset; a
            // counter whose function has no such command yields no action and is dropped silently.
            var sfetype = counter.Sfetype == "SFE_State_CountingFrequency" ? "SFE_Cmd_CountingFrequency" : "SFE_Cmd_PartialCounterReset";
            // Finds the counter's function by Idsf and then the command of the chosen type, and
            // invokes its factory with the typed value to build an action.
            var command = _energies?.FirstOrDefault(e => e.Idsf == counter.Idsf)
                ?.Commands?.FirstOrDefault(c => c.Sfetype == sfetype)?.Command();
            var action = command?.Invoke(counter.Value);
            if (action is not null)
            {
                actionArgs.Add(action);
            }
        });

        // Nothing is sent when no action was built or no Domotica gateway is connected.
        if (actionArgs.Count > 0)
        {
            gateway?.SendCommand(actionArgs);
        }
    }

    public void Dispose()
    {
        // Handlers are detached before the Realm is released.
        UnregisterCounterValuePropertyChanged();
        _realm.TryDispose();
    }
}
