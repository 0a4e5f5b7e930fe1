/*
 * Throttles progress reports to a WinForms control. TryUpdate counts each call and, at most once
 * every 200 ms, passes the count gathered so far to CountHandler through TargetControl.Invoke.
 * Calls in between return the handler's last answer. The caller must set TargetControl and the
 * handler fields before use. The Invoke helpers swallow every exception: the bool ones return true
 * on failure and the void ones do nothing.
 */
using System;
using System.Windows.Forms;

public class ThrottledControlUpdater
{
    private HandHistoryScanner scanner;
    private bool lastResult;
    private System.Random random;
    private int updateCount;
    private int pendingCount;
    /// <summary>
    /// Holds its default DateTime until the first report, so the first TryUpdate call always
    /// reaches the handler.
    /// </summary>
    private DateTime lastUpdate;
    public HandHistoryParser Progress;
    public bool IsActive;
    public bool IsCancelled;
    public string Title;
    public string Message;
    public string StatusText;
    public int ProgressValue;
    public Control TargetControl;
    public delegate bool CountCallback(int count);
    public CountCallback CountHandler;
    public delegate bool StatusCallback();
    public StatusCallback StatusHandler;
    public delegate void TextCallback(string text);
    public TextCallback TextHandler;
    public delegate void ValueCallback(int value);
    public delegate void RangeCallback(long start, long end);
    public ValueCallback ValueHandler;
    public RangeCallback RangeHandler;

    public ThrottledControlUpdater()
    {
        IsActive = false;
    }

    public bool TryUpdate()
    {
        // Example: right after a report, calls at 50, 100 and 150 ms raise pendingCount to 3 and
        // return lastResult. A call at 250 ms raises it to 4, passes 4 to the handler and sets it
        // back to 0.
        pendingCount = pendingCount + 1;
        var diff = DateTime.Now - lastUpdate;
        if (diff.TotalMilliseconds > 200)
        {
            lastResult = InvokeCountHandler(pendingCount);
            pendingCount = 0;
            lastUpdate = DateTime.Now;
        }
        return lastResult;
    }

    private bool InvokeCountHandler(int count)
    {
        object[] parameters;
        bool result = false;
        try
        {
            parameters = new object[]
           {
                count
           };
            // Control.Invoke runs the delegate on the control's UI thread and blocks until it
            // returns; its object result is cast to bool.
            result = (bool)TargetControl.Invoke(CountHandler, parameters);
        }
        catch (Exception ex)
        {
            // Any failure, such as a null or disposed TargetControl, is turned into a true result,
            // which TryUpdate then stores as lastResult.
            return true;
        }
        return result;
    }

    private bool InvokeStatusHandler()
    {
        bool result = false;
        try
        {
            result = (bool)TargetControl.Invoke(StatusHandler);
        }
        catch (Exception ex)
        {
            return true;
        }
        return result;
    }

    private void InvokeTextHandler(string text)
    {
        try
        {
            var parameters = new object[]
           {
                text
           };
            TargetControl.Invoke(TextHandler, parameters);
        }
        catch (Exception ex)
        {
        }
    }

    private void InvokeValueHandler(int value)
    {
        try
        {
            var parameters = new object[]
           {
                value
           };
            TargetControl.Invoke(ValueHandler, parameters);
        }
        catch (Exception ex)
        {
        }
    }

    private void InvokeRangeHandler(long start, long end)
    {
        try
        {
            var parameters = new object[]
           {
                start,
                end
           };
            TargetControl.Invoke(RangeHandler, parameters);
        }
        catch (Exception ex)
        {
        }
    }

}
