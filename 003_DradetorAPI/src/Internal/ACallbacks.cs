using Dradetor.Core;

namespace Dradetor.API.Internal;

///<summary>Callbacks required by NGint but not anywhere else in Dradetor</summary>
internal static class ACallbacks
{
    static bool sInitialized = false;

    public static void Register()
    {
        // Guards against registering the callbacks twice, which would run each batch twice.
        if(sInitialized) return;
        PX.Workflow.AddCallback(T.OnReadyToNest,DoRunPart);
        PX.Workflow.AddCallback(T.OnReadyUncut,DoRunPart);
        PX.Workflow.AddCallback(T.OnReadyCutTag,DoRunLayout);
        sInitialized = true;
    }

    [TCallback(T.OnReadyToNest),TCallback(T.OnReadyUncut)]
    static bool DoRunPart(TArgs args)
    {
        //Part param(s) can't be used simultaneously on several nests, we'll have to
        //proceed one at a time for the time being (when get block we get clear);
        var run = args.Get<BendRun>();
        if(run == null) return false;
        // Nest runs only from Ready and unnest only from Printed; any other pairing is refused.
        if(!(  (run.State == ERunState.Ready && args.TId == T.OnReadyToNest)
            || (run.State == ERunState.Printed && args.TId == T.OnReadyUncut))) return false;
        // When not applying now, true only says the callback could run.
        if(!args.ApplyNow) return true;
        var part = run.Part?.Q;
        if(part == null) return false;

        if(args.TId == T.OnReadyToNest) {
            var newArgs = new TArgs(T.BeginNest,part,null) {
                                                Silent = true
                                             }.Set(T.BeginNest,XLator.XL(Str.RunFor_1,part.Name))
                                              .Set(EProduct.Nest);
            // The run goes to Printed only after the nest started; on failure it stays Ready.
            if(newArgs.Apply()) {
                run.Q.SetState((S)ERunState.Printed,E.None);
                return true;
            }
        } else if(args.TId == T.OnReadyUncut) {
            // The unnest result is not checked, so the run always returns to Ready.
            T.BeginUnnest.Apply(part,null,true);
            run.Q.SetState((S)ERunState.Ready,E.None);
            return true;
        }
        return false;
    }

    [TCallback(T.OnReadyCutTag)]
    static bool DoRunLayout(TArgs args)
    {
        //We ensure only one cutrun in Ready state
        var run = args.Get<CutRun>();
        if(run?.State != ERunState.Ready) return false;
        if(!args.ApplyNow) return true;
        var lyt = run.Lyt?.Q;
        if(lyt==null) return false; //How likely?! It's EFK, Ok I'll check!

        var newArgs = new TArgs(T.BeginNest,lyt,null){
                Silent = true
             }.Set(T.BeginNest,XLator.XL(Str.RunFor_1,lyt.Name))
              .Set(EProduct.CutTag);
        if(newArgs.Apply()) {
            //Set this one "printed", other(s) ready (to be "printed" after necessary actions)
            run.Q.SetState((S)ERunState.Printed,E.None);
            // Marks the other ready works of this batch printed as well, so only one cut run stays
            // Ready.
            DB.Exec("UPDATE Works SET StateID={0} WHERE Process='1' AND BatchID={1} AND StateID={2}",(S)ERunState.Printed,run.Q.ID,(S)ERunState.Ready);
            return true;
        }
        return false;
    }

} //eoc ACallbacks
