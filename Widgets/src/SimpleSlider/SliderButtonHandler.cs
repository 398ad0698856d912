using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ByMeLib.ExtensionsAndUtils;
using Comm.Log;
using Widgets.CommonLandscapeView.Clima;
using Widgets.Effects;

namespace Widgets.SimpleSlider
{
    /// <summary>
    /// Gestore che simula il click prolungato
    /// </summary>
    public sealed class SliderButtonHandler: IDisposable
    {
        // Ritardo e step rispettivamente usati per abilitare l'emissione di valori tramite il metodo Interval
        private const int DelaySubscriptionInMilliseconds = 200;
        /// <summary>
        /// Floor for the gap between repeats, in interval ticks; once the gap reaches it, it stays
        /// there.
        /// </summary>
        private const int LoweBoundEmission = 5;

        // Valore in ms per l'emissione di tipo Interval
        private const int DefaultEmissionTime = 1;

        // Valore emissione di inizio e della differenza transeunte di emissione iniziale
        private const int InitialTimeToEmit = 100;
        private const int InitialDeltaTimeEmission = 100;

        // Costanti che descrivono la curva di emissione
        private const double DeltaDivider = 1.07;
        
        // Disposable utilizzato per memorizzare l'esistenza di una sottoscrizione creata
        private IDisposable _intervalDisposable;

        // Downtap
        private int _downSubTap = 0;
        
        /// <summary>
        /// Metodo che additiva 1 ad un valore che viene emesso quando l'utente tiene premuto un pulsante
        /// </summary>
        /// <param name="buttonAction">Action del pulsante</param>
        /// <param name="action">Azione base che deve essere richiamata</param>
        /// <param name="invokeActionInMainThread">Indica se richiamare l'azione base nel main thread</param>
        public void HandleTap(TouchAction? buttonAction, Action action, bool invokeActionInMainThread = true)
        {
            // These are fresh for each press and are captured by the subscription, so every long
            // press restarts the curve from the beginning.
            int currentTime = InitialTimeToEmit;
            int deltaTime = InitialDeltaTimeEmission;

            if (buttonAction == TouchAction.Down) // Utente preme bottone
            {
                // The action fires once right away, so a short tap still counts as one step.
                DoAction(action, invokeActionInMainThread);

                // Any earlier subscription is disposed first, so two Down events never leave two
                // repeat streams running.
                _intervalDisposable.TryDispose();
                // The tick counter starts at 0 after the 200 ms delay. With 1 ms ticks, the first
                // repeat comes at tick 100 (about 300 ms after the press), then at 200, 293, 379,
                // and so on.
                _intervalDisposable = Observable.DelaySubscription(Observable.Interval(TimeSpan.FromMilliseconds(DefaultEmissionTime)),
                    TimeSpan.FromMilliseconds(DelaySubscriptionInMilliseconds))
                    .Subscribe(time =>
                    {
                        // Uses >= instead of == so a late or skipped tick still triggers the
                        // repeat.
                        if (time >= currentTime)
                        {
                            ClimaZonePage.LongTouchActive = true;
                            DoAction(action, invokeActionInMainThread);
                            currentTime += deltaTime;

                            if (deltaTime <= LoweBoundEmission)
                            {
                                deltaTime = LoweBoundEmission;
                            }
                            else
                            {
                                // The integer cast truncates, so for example 100 / 1.07 = 93.45
                                // becomes 93.
                                deltaTime = (int)(deltaTime / DeltaDivider); // Diminuisce secondo la funzione di emissione
                            }
                        }
                    });
            }
            else if (buttonAction == TouchAction.Up) // Utente rilascia bottone
            {
                // Interruzione Emissione
                _intervalDisposable.TryDispose();
            }

            ClimaZonePage.LongTouchActive = false;
        }
        


        /// <summary>
        /// Like HandleTap, but nothing fires on press. Each repeat passes the running count of
        /// repeats to the action, and release passes the final count.
        /// </summary>
        public void HandleClimaTap(TouchAction? buttonAction, Action<int> action, bool invokeActionInMainThread = true)
        {
            int currentTime = InitialTimeToEmit;
            int deltaTime = InitialDeltaTimeEmission;

            LogBroker.Instance.TraceDebug("[ClimaZonePage] [HandleClimaTap] PRE Init Tap - buttonAction: " + buttonAction);

            if (buttonAction == TouchAction.Down) // Utente preme bottone
            {
                LogBroker.Instance.TraceDebug("[ClimaZonePage] [HandleClimaTap] buttonAction: " + buttonAction + " | Disposing old Sub...");
                _intervalDisposable.TryDispose();
                _intervalDisposable = Observable.DelaySubscription(Observable.Interval(TimeSpan.FromMilliseconds(DefaultEmissionTime)),
                                                   TimeSpan.FromMilliseconds(DelaySubscriptionInMilliseconds))
                                                   .Subscribe(time =>
                {
                    if (time >= currentTime)
                    {
                        // The count is kept in a field so the Up branch can read it after the
                        // stream stops.
                        _downSubTap++;
                        LogBroker.Instance.TraceDebug("[ClimaZonePage] [HandleClimaTap] [Sub] buttonAction: " + buttonAction + " | downSubTap " + _downSubTap + " | LongTouchActive = true");
                        ClimaZonePage.LongTouchActive = true;

                        DoClimaAction(action, invokeActionInMainThread, _downSubTap);
                        currentTime += deltaTime;

                        if (deltaTime <= LoweBoundEmission)
                        {
                            deltaTime = LoweBoundEmission;
                        }
                        else
                        {
                            deltaTime = (int)(deltaTime / DeltaDivider); // Diminuisce secondo la funzione di emissione
                        }
                    }
                });
            }
            else if (buttonAction == TouchAction.Up) // Utente rilascia bottone
            {
                LogBroker.Instance.TraceDebug("[ClimaZonePage] [HandleClimaTap] buttonAction: " + buttonAction + " | Disposing old Sub...");
                // Interruzione Emissione
                _intervalDisposable.TryDispose();
                // Release always invokes the action. The count is 0 if no repeat happened, which
                // lets a short tap be told apart from the end of a long press.
                DoClimaAction(action, invokeActionInMainThread, _downSubTap);
                // The count is reset only on Up, so it carries across repeated Down events until
                // release.
                _downSubTap = 0;
            }

            LogBroker.Instance.TraceDebug("[ClimaZonePage] [HandleClimaTap] POST Finish Tap - buttonAction: " + buttonAction + " | LongTouchActive: " + ClimaZonePage.LongTouchActive + "->false");
            ClimaZonePage.LongTouchActive = false;
        }

        private void DoAction(Action action, bool invokeActionInMainThread)
        {
            if (invokeActionInMainThread)
            {
                action?.ExecuteInMainThread();
            }
            else
            {
                action?.Invoke();
            }
        }

        /// <summary>
        /// downSubTap is the number of repeats fired during the current press.
        /// </summary>
        private void DoClimaAction(Action<int> action, bool invokeActionInMainThread, int downSubTap = 0)
        {
            if (invokeActionInMainThread)
            {
                action?.ExecuteInMainThread(downSubTap);
            }
            else
            {
                action?.Invoke(downSubTap);
            }
        }

        public void Dispose()
        {
            _intervalDisposable.TryDispose();
        }
    }
}
