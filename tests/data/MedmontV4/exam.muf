<MedmontStudioExportFile version="3">
  <Patient><ID>P1</ID><LastName>Doe</LastName><FirstName>Jane</FirstName><BirthDate>1980-01-02</BirthDate>
    <Refraction><Right><Sphere>-1.5</Sphere><Cylinder>0.5</Cylinder><Axis>90</Axis></Right></Refraction></Patient>
  <E300PatientTest><PatientID>P1</PatientID><EyeType>Right</EyeType><EntryDate>03/04/2020 10:11:12</EntryDate>
    <Data><CornealHeight><Rows>2</Rows><Cols>2</Cols><WorldCoords><Low><X>-1</X><Y>-1</Y></Low><High><X>1</X><Y>1</Y></High></WorldCoords>
      <MissingDataValue>-999</MissingDataValue><Data>0.1 0.2 0.3 -999</Data></CornealHeight></Data></E300PatientTest>
</MedmontStudioExportFile>
