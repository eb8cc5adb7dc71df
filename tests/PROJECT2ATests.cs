// Runs PROJECT2A through Main in a temporary folder, as a run unit would.
public class PROJECT2ATests
{
	/// <summary>
	/// Makes a fresh temporary folder the current directory, so the relative names STUDENT.DAT and
	/// OUTPUT.DAT resolve there; a null student writes no input file.
	/// </summary>
	static void InNewFolder(string student)
	{
		System.IO.Directory.SetCurrentDirectory(System.IO.Directory.CreateTempSubdirectory().FullName);
		if (student != null) System.IO.File.WriteAllText("STUDENT.DAT", student);
	}
	
	[Xunit.Fact]
	public void GradesEachStudent()
	{
		InNewFolder("10001MARIE CURIE    MATH   097PHYSICS098CHEM   096BIOLOGY097\n"
			+ "10002ALAN TURING    MATH   080ENGLISH080HISTORY075SCIENCE075\n"
			+ "10003ADA LOVELACE   MATH   084ENGLISH085HISTORY084SCIENCE085\n"
			+ "10004GRACE HOPPER   MATH   064ENGLISH065HISTORY064SCIENCE065\n"
			+ "10005JOHN DOE       MATH   050ENGLISH050HISTORY050SCIENCE050\n"
			+ "10006JANE ROE       MATH   049ENGLISH049HISTORY050SCIENCE049\n");
		PROJECT2A.Main();
		// Totals and averages are traced from the input: 80+80+75+75 = 310 and 310/4 = 77.5 gives
		// 078, and 49+49+50+49 = 197 and 197/4 = 49.25 gives 049.
		Xunit.Assert.Equal(new[] {
			"10001MARIE CURIE     388 097 A",
			"10002ALAN TURING     310 078 B",
			"10003ADA LOVELACE    338 085 A",
			"10004GRACE HOPPER    258 065 C",
			"10005JOHN DOE        200 050 D",
			"10006JANE ROE        197 049 F" }, System.IO.File.ReadAllLines("OUTPUT.DAT"));
	}
	
	[Xunit.Fact]
	public void EmptyStudentFileGivesEmptyOutput()
	{
		InNewFolder("");
		PROJECT2A.Main();
		// The first read of the empty file returns no line, so the handler sets status 10 and
		// nothing is written.
		Xunit.Assert.Equal("", System.IO.File.ReadAllText("OUTPUT.DAT"));
	}
	
	[Xunit.Fact]
	public void MissingStudentFileIsStatus35()
	{
		InNewFolder(null);
		// Opening a missing input file sets status 35, which the exception message ends with.
		var error = Xunit.Assert.Throws<global::MicroFocus.COBOL.Program.COBOLFileHandlingException>(PROJECT2A.Main);
		Xunit.Assert.EndsWith("35", error.Message);
		Xunit.Assert.False(System.IO.File.Exists("OUTPUT.DAT"));
	}
}
