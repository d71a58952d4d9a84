/*
 * Builds a quoted, comma-separated answer key from an exam text asset when the object starts, and
 * checks the exam's layout along the way. For each number from 1 to
 * Settings.control.TotalQuestionsPro it finds the line reading exactly "Question No : n", gathers
 * its non-blank option lines and reads its "Answer : " line, logging any missing question, empty
 * or over-long answer, or misordered option.
 */
using System.Collections.Generic;
using UnityEngine;

public class collectAnswers : MonoBehaviour {
	public string[] ExamDatabyLine;
	string CurrentAnswer;
	string AnswerList;
	// Use this for initialization
	void Start () {
		TextAsset ExamTxt =Resources.Load (Settings.control.ExamName)as TextAsset;
		// Splitting on '\n' alone can leave a trailing '\r' on lines, which is why the header
		// match and answer parse trim first.
		ExamDatabyLine = ExamTxt.text.Split('\n');

		for (int i = 1; i < Settings.control.TotalQuestionsPro+1 ; i++) {
			CurrentAnswer="";
			bool bHaveBegin= false;
			List<string> AnswerListByLine=new List<string>();
			for (int j = 0; j < ExamDatabyLine.Length; j++) {
				//new questions begin here
				if (ExamDatabyLine[j].Trim() == "Question No : "+i){
					bHaveBegin= true;
					//the question ends before the next "Question No : " line, or at the end of the file
					int end = j + 1;
					// end stops at the next line holding "Question No : ", so the scans below
					// never enter the following question.
					while (end < ExamDatabyLine.Length && ExamDatabyLine [end].Contains ("Question No : ")== false) {
						end++;
					}
					//"A. ",means next line for saving answer
					while (j+1 < end && ExamDatabyLine [j+1].Contains ("A. ")== false) {
						// This skips the question text; with no "A. " line before end, j halts at
						// end-1 and nothing is collected.
						j++;
					}

					//read questions
					while (j+1 < end && ExamDatabyLine [j+1].Contains ("Answer : ")== false) {
						if(ExamDatabyLine[j+1].TrimEnd().TrimStart() != string.Empty)//remove empty strings
						{
							AnswerListByLine.Add (ExamDatabyLine [j+1]);
						}

						j++;
					}
					//Define CurrentAnswer
					if (j+1 < end)
						CurrentAnswer = ExamDatabyLine [j+1].Trim().Substring (8).Trim().Replace(",",string.Empty);

					// Before this break, "Answer : A,C" becomes "AC": Substring(8) drops "Answer
					// :", then trimming and removing commas leave the letters.
					break;
				}
			}
			if (bHaveBegin == false) {
				Debug.Log ("Question " + i + ": Doesn't exist !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			}
			// Stays empty when the question is missing or has no "Answer : " line before end.
			if (CurrentAnswer.Length == 0) {
				Debug.Log ("Question " + i + ": No answer !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			}
			// With commas removed, length counts letters, so "ABCD" triggers this.
			if (CurrentAnswer.Length > 3) {
				Debug.Log ("Question " + i + ": Answers>3 !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
			}
			// Line q must contain letter q's marker (A. first, B. second, up to G.); lines past
			// the seventh go unchecked.
			for (int q = 0; q < AnswerListByLine.Count; q++) {
				switch (q) {
				case 0:
					if(!AnswerListByLine[q].Contains("A."))	Debug.Log ("Question " + i + ": Wrong answer list!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
					break;
				case 1:
					if(!AnswerListByLine[q].Contains("B."))	Debug.Log ("Question " + i + ": Wrong answer list!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
					break;
				case 2:
					if(!AnswerListByLine[q].Contains("C."))	Debug.Log ("Question " + i + ": Wrong answer list!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
					break;
				case 3:
					if (!AnswerListByLine [q].Contains ("D.")) Debug.Log ("Question " + i + ": Wrong answer list!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
					break;
				case 4:
					if (!AnswerListByLine [q].Contains ("E.")) Debug.Log ("Question " + i + ": Wrong answer list!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
					break;
				case 5:
					if (!AnswerListByLine [q].Contains ("F.")) Debug.Log ("Question " + i + ": Wrong answer list!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
					break;
				case 6:
					if (!AnswerListByLine [q].Contains ("G.")) Debug.Log ("Question " + i + ": Wrong answer list!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
					break;
				}
			}

			// AnswerList starts null, which concatenates as empty; answers AC then B give
			// "AC","B", with a trailing comma.
			AnswerList = AnswerList + "\"" + CurrentAnswer + "\"" + ",";
		}

		Debug.Log ("Answers:" + AnswerList);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
