/*
 * Runs the UpPowerDeviceEnable entry point against a temporary repository for the WMI stub, then
 * checks console output and the rewritten class file. Run sets the repository variable and
 * redirects Console first, so the program sees both.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

public class ProgramTests
{
    static string Run(string repository)
    {
        Environment.SetEnvironmentVariable("WMI_REPOSITORY", repository);
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Assembly.Load("UpPowerDeviceEnable").EntryPoint.Invoke(null, new object[] { new string[0] });
        return output.ToString();
    }

    [Fact]
    public void TurnsOffListedDevicesOnly()
    {
        string repository = Directory.CreateTempSubdirectory().FullName;
        string file = Path.Combine(repository, "root", "WMI", "MSPower_DeviceEnable");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        string[] lines = {
            "InstanceName=PCI\\VEN_8086&DEV_A0EB\\0\tEnable=True",
            "InstanceName=PCI\\VEN_8086&DEV_A0ED\\0\tEnable=True",
            "InstanceName=PCI\\VEN_8086&DEV_9DEB\\0\tEnable=False",
            "InstanceName=PCI\\VEN_10EC&DEV_8168\\0\tEnable=True" };
        File.WriteAllLines(file, lines);

        Assert.Equal("", Run(repository));
        // Only the first line should change: the second and fourth stay enabled and the third was
        // already off.
        lines[0] = lines[0].Replace("True", "False");
        Assert.Equal(lines, File.ReadAllLines(file));
    }

    [Fact]
    public void PrintsWmiError()
    {
        // The empty directory has no MSPower_DeviceEnable file, so the stub's Get throws
        // ManagementException.
        string output = Run(Directory.CreateTempSubdirectory().FullName);

        Assert.Equal("An error occurred while querying for WMI data: Invalid class" + Environment.NewLine, output);
    }
}
