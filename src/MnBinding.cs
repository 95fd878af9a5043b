using System.Collections.Generic;

/// <summary>
/// Of the enabled bindings of one axis, only the newest is in front and reads it.
/// </summary>
public static class MnBinding
{
    static List<UIAxisBinding> bindings = new List<UIAxisBinding>();

    public static void Add(UIAxisBinding binding)
    {
        foreach (UIAxisBinding other in bindings)
        {
            if (other && other.axisName == binding.axisName)
            {
                other.isFront = false;
            }
        }

        binding.isFront = true;
        bindings.Add(binding);
    }

    public static void Remove(UIAxisBinding binding)
    {
        bindings.Remove(binding);

        UIAxisBinding newest = bindings.FindLast(other => other && other.axisName == binding.axisName);
        if (newest)
        {
            newest.isFront = true;
        }
    }
}
