/*
 * Records one read: the type that was read, the object (or null when the read failed) and,
 * optionally, a text form of the call stack. logAction writes all of it through Dbg.logFormat. The
 * stack text is built when the value is constructed, not when it is logged, so it shows the
 * callers of the read itself.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

internal struct ReadAction
{
    Type readed_type;
    object readed_object;
    string stack_trace;

    /// <summary>
    /// readed_object must not be null, since GetType is called on it. A failed read uses the
    /// Type-only constructor instead, which always captures the stack.
    /// </summary>
    public ReadAction(object readed_object, bool get_stack)
    {
        this.readed_type = readed_object.GetType();
        this.readed_object = readed_object;
        stack_trace = get_stack ? formStackString() : string.Empty;
    }

    public ReadAction(Type readed_type)
    {
        this.readed_type = readed_type;
        this.readed_object = null;
        stack_trace = formStackString();
    }

    private static string formStackString()
    {
        // Skips the 5 innermost frames, and the loop below drops the 9 outermost ones, so only the
        // middle of the stack is kept. When 9 or fewer frames remain, the result is an empty
        // string.
        StackTrace st = new StackTrace(5);
        StackFrame[] stack_frames = st.GetFrames();
        if (stack_frames == null)
        {
            return string.Empty;
        }

        string res = string.Empty;
        for (int i = 0; i < (stack_frames.Length - 9); ++i)
        {
            StackFrame sf = stack_frames[i];
            var method_info = sf.GetMethod();

            if (noLogMethod(method_info.Name))
            {
                continue;
            }

            // Each parameter is appended as ", Type name" and the outer commas and spaces are
            // trimmed; e.g. (int a, string b) becomes "System.Int32 a, System.String b".
            string method_parameter_info = method_info.GetParameters()
                .Aggregate(string.Empty, (current, parameter) => string.Format("{0}, {1} {2}",
                                                                               current, parameter.ParameterType, parameter.Name));
            method_parameter_info = method_parameter_info.Trim(new char[]{',', ' '});

            string generic_argument_string = string.Empty;

            if (method_info.IsGenericMethod)
            {
                generic_argument_string = method_info.GetGenericArguments()
                    .Aggregate(generic_argument_string, (current, generic_argument) => string.Format("{0}, {1}",
                                                                               current, generic_argument));
                generic_argument_string = generic_argument_string.Trim(new char[] {',', ' '});
                generic_argument_string = string.Format( "<{0}>", generic_argument_string);
            }


            // Each frame adds " at Class.Method<Args>( params )" using DeclaringType's short name,
            // with the innermost kept frame first.
            res = string.Format("{0} at {1}.{2}{3}( {4} )", res, method_info.DeclaringType.Name, method_info.Name,
                    generic_argument_string, method_parameter_info);
        }

        return res;
    }

    private static bool noLogMethod(string name)
    {
        return false;
    }

    public void logAction()
    {
        if (readed_object == null)
        {
            Dbg.logFormat(" FAILED {0}: null  {1}", readed_type, stack_trace);
        }
        else
        {
            Dbg.logFormat(" {0}: {1}  {2}", readed_type, readed_object, stack_trace);
        }
    }
}
