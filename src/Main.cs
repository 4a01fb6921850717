using UnityEngine;

public class Main: MonoBehaviour 
{
	const int NumberOfKnife = 6;
	public TextAsset[] imageAsset = new TextAsset[10];
    public TextAsset[] iAG = new TextAsset[4];
    public TextAsset[] imageG = new TextAsset[10];
	
    //khai bao UI
	Texture2D[] ImageKnife = new Texture2D[10];//so loai dao
    Texture2D ImageGirl, ImageGirl1, ImageGirl2, ImageGirl3;//so hinh nguoi
	Texture2D[] ImageBG = new Texture2D[10];//so hinh chuyen scene
	public Texture2D ImagePlayAgain,ImageNext;
    Rect rectBG,  rectNext;
	int i1, i2, i3, i4;
	bool bShowBG;
	
	Rect rectGirl;
	
    //cac bien liên quan cho game
	Rect[] rectKnife = new Rect[NumberOfKnife];
	int[] x = new int[NumberOfKnife];//vi tri
	int[] y = new int[NumberOfKnife];// y lan luot cho 6 con dao
	int[] indexImge = new int[NumberOfKnife];//gia tri index ngau nhien imageKnife trong [0,10)
	int indexLastKnife;
	
	float sizeW , sizeH;//tao mang hinh chu nhat cho nguoi
	float sizeKW, sizeKH;// tao mang 2 hinh chu nhat cho con dao
	int huong;
	float xMouse;
	bool bGameOver, bMoving;
	float v = 500;
	float vRoi = 100;
	int currentScore;
	int BestScore;
	Rect rectScore, rectBest, rectPlayAgain,rectGameOver;
	GUIStyle Scoregt, GameOvergt, gtButton;
	int NumberOfPiece = 15;//chia pieces cua man hinh
	int dem;
	
	
	public AudioClip ClipGameOver;
	int demClick;
	//ham khoi tao tat ca
	void Start()
	{
        //so luong con dao  và danh dau dao muon xuat hien
		ImageKnife[0] = new Texture2D(110, 876);
		ImageKnife[0].LoadImage(imageAsset[0].bytes);
		
		
		ImageKnife[1] = new Texture2D(355, 1290);
		ImageKnife[1].LoadImage(imageAsset[1].bytes);
		
		ImageKnife[2] = new Texture2D(252,1229);
		ImageKnife[2].LoadImage(imageAsset[2].bytes);
		
		ImageKnife[3] = new Texture2D(46,351);
		ImageKnife[3].LoadImage(imageAsset[3].bytes);
		
		
		ImageKnife[4] = new Texture2D(176,305);
		ImageKnife[4].LoadImage(imageAsset[4].bytes);
		
		ImageKnife[5] = new Texture2D(178,1093);
		ImageKnife[5].LoadImage(imageAsset[5].bytes);
		
		ImageKnife[6] = new Texture2D(145,731);
		ImageKnife[6].LoadImage(imageAsset[6].bytes);
		
		ImageKnife[7] = new Texture2D(233,848);
		ImageKnife[7].LoadImage(imageAsset[7].bytes);
		
		ImageKnife[8] = new Texture2D(443,1475);
		ImageKnife[8].LoadImage(imageAsset[8].bytes);
		
		ImageKnife[9] = new Texture2D(369,1422);
		ImageKnife[9].LoadImage(imageAsset[9].bytes);
		
        //  so luong nguoi
		ImageGirl = new Texture2D(199,496);
		ImageGirl.LoadImage(iAG[0].bytes);
		
		ImageGirl1 = new Texture2D(333,785);
		ImageGirl1.LoadImage(iAG[1].bytes);
		
		ImageGirl2 = new Texture2D(171,392);
		ImageGirl2.LoadImage(iAG[2].bytes);
		
		ImageGirl3 = new Texture2D(245,580);
		ImageGirl3.LoadImage(iAG[3].bytes);
		
		//// so luong hinh chuyen scene
		int a;
		// Every picture is loaded now, so showing one later costs no decoding.
		for(a = 0; a < 10; a ++){
			ImageBG[a] = new Texture2D(720, 1184);
			ImageBG[a].LoadImage(imageG[a].bytes);
		}
		
		
		dem = 0;
		demClick = 0;
		StartApp.StartAppWrapper.init();
		StartApp.StartAppWrapper.loadAd();
		bShowBG = false;//an hinh chuyen scene
		// Screen.height is an int, so this divides as integers. For a height of 1184: sizeW 78,
		// sizeH 236, sizeKW 39, sizeKH 156.
		sizeW = Screen.height/15;
		sizeH =  Screen.height/5;
		
		sizeKW = sizeW/2;
		sizeKH = sizeKW * 4;
		
		xMouse = Screen.width/2;// lay toa do x
		rectGirl = new Rect(xMouse - sizeW/2, Screen.height - sizeH,sizeW,sizeH);//ay toa do y
		rectBG = new Rect(0,0, Screen.width, Screen.height);
		
		rectNext = new Rect(Screen.width/4, Screen.height - (Screen.width/6),Screen.width/2, Screen.width/6);
	
		bGameOver = false;//khong thua
		bMoving = false;// dao khong bay
		currentScore = 0;// hien tai =0
		//  luu diem hien tai
		
		if(!PlayerPrefs.HasKey("Score")){
			PlayerPrefs.SetInt("Score" , 0);
			PlayerPrefs.Save();
		}
		BestScore = PlayerPrefs.GetInt("Score");
		
		
		rectBest = new Rect(0,0 , Screen.width/3, Screen.width/6);
		rectScore = new Rect(2* Screen.width/3,0 , Screen.width/3, Screen.width/6);
		
		Scoregt = new GUIStyle();
		Scoregt.fontSize = 35;
		Scoregt.alignment = TextAnchor.MiddleCenter;
		Scoregt.normal.textColor = Color.blue;
		
		
		GameOvergt = new GUIStyle();
		GameOvergt.fontSize = 60;
		GameOvergt.alignment = TextAnchor.MiddleCenter;
		GameOvergt.normal.textColor = Color.red;
		
		
		rectGameOver = new Rect(Screen.width/2 - Screen.width/4, Screen.height/2 - Screen.width/4, Screen.width/2, Screen.width/4);
		rectPlayAgain = new Rect(Screen.width/2 - Screen.width/6, Screen.height/2+ 10 , Screen.width/3,Screen.width/6);
		
		
		// Each milestone picks from its own range of pictures: 0-3, 4-6, 7-8, and always 9 for the
		// last.
		i1 = Random.Range(0,4);
		i2 = Random.Range(4,7);
		i3 = Random.Range(7,9);
		
		i4 = 9;

		// The picture starts one screen above, so it can slide down into view.
		rectBG.y = - Screen.height;
	}
	
	// xu lý game
	void Update()
	{
		if(!bGameOver)
		{
            if(Input.GetButtonDown("Fire1")) // nhan vào man hinh
			{
				
				xMouse = Input.mousePosition.x;
				if(rectGirl.x + sizeW/2 > xMouse)
				{
					huong = -1;
				}else
				{
					huong = 1;
				}
				
			}
			
			// The figure moves at v pixels per second toward the tap. Once it reaches or passes
			// the tap, it snaps so that its centre sits on the tap.
			if((xMouse - (rectGirl.x + sizeW/2)) * huong > 0)
			{
				rectGirl.x += huong * Time.deltaTime * v;
				
			}else
			{
				rectGirl.x = xMouse - sizeW/2;
			}
		}
		
		if(!bMoving)
		{
			
			// The six columns come from 1..14 and are all different, so no two blades share a
			// column. Column 0 is never used.
			x[0] = Random.Range(1,NumberOfPiece); // rang buoc dao khong duoc xuat phat lung tung
			x[1] = x[0];
			while(x[1] == x[0])
			{
				x[1] = Random.Range(1,NumberOfPiece);
			}
			
			x[2] = x[1];
			while(x[2] == x[1] || x[2] == x[0])
			{
				x[2] = Random.Range(1,NumberOfPiece);
			}
			
			x[3] = x[2];
			while(x[3] == x[2]||x[3] == x[1]||x[3] == x[0])
			{
				x[3] = Random.Range(1,NumberOfPiece);
			}
			
			x[4] = x[3];
			while(x[4] == x[3] || x[4] == x[2] || x[4] == x[1] || x[4] == x[0])
			{
				x[4] = Random.Range(1,NumberOfPiece);
			}
			
			x[5] = x[4];
			while(x[5] == x[4] || x[5] == x[3] || x[5] == x[2] || x[5] == x[1] || x[5] == x[0])
			{
				x[5] = Random.Range(1,NumberOfPiece);
			}
            // ket thuc vong rang buoc dao
			
			
			int a;
			for ( a = 0 ; a < NumberOfKnife ; a ++)
			{
				// The start is (y - 6) * sizeKH with y in 0..5, so every blade starts above the
				// screen. For y = 5 its bottom edge is at 0.
				y[a] = Random.Range(0,NumberOfKnife);
				indexImge[a] = Random.Range(0,10);
				
				// This is integer arithmetic. For a width of 720, column 3 gives 3*720/15 = 144.
				rectKnife[a] = new Rect(x[a] * Screen.width/NumberOfPiece,(-1*NumberOfKnife + y[a])*sizeKH,sizeKW,sizeKH);
				
			}
			
			// All blades fall at the same speed, so the one with the smallest y starts highest and
			// leaves last. On a tie, the first index is kept.
			indexLastKnife = 0;
			int min = y[0];
			
			for(a = 1 ; a < NumberOfKnife;  a++)// xud dao hien thi tiep theo
			{
				if(y[a] < min){
					min = y[a];
					indexLastKnife = a;
				}
				
			}
			bMoving = true;
			
		}
		
		if(Input.GetKeyDown(KeyCode.Escape))//thoat game
        {
				StartScene.bPlaySoundClicked = true;	
				
				// Leaving with Escape saves the best score here, because the loss path only saves
				// it on game over.
				if(currentScore > BestScore){
					PlayerPrefs.SetInt("Score", currentScore);
					PlayerPrefs.Save();
				}
				
				Application.LoadLevel("StartScene");	
		}	
	}
	
	// khu vuc giao tiep voi nguoi dung
	void OnGUI()
    {
        // demClick makes each milestone picture show once per run. It goes up with each press of
        // Next.
        if ((currentScore == 6 && demClick == 0) || (currentScore == 16 && demClick == 1) || (currentScore == 41 && demClick == 2))//thay scene
        {
            bShowBG = true;
        }
        else if(currentScore == 101 && demClick == 3)
        {
            bShowBG = true;
        }
		
		if(bShowBG)
		{
            //đp hien scene
            if (currentScore == 6)
            {
                GUI.DrawTexture(rectBG, ImageBG[i1]);
            }
            else if (currentScore == 16)
            {
                GUI.DrawTexture(rectBG, ImageBG[i2]);
            }
            else if (currentScore == 41)
            {
                GUI.DrawTexture(rectBG, ImageBG[i3]);
            }
            else if (currentScore == 101)
            {
                GUI.DrawTexture(rectBG, ImageBG[i4]);
            }
            //ket thuc dap hien
			if(rectBG.y < 0)
			{
                // The picture slides down at 2*vRoi px/s, and Next appears only once it reaches
                // the top of the screen. While it shows, blades neither move nor score. OnGUI runs
                // for each event, so it moves on the repaint alone, once a frame.
                if(Event.current.type == EventType.Repaint)
                    rectBG.y += 2 * vRoi * Time.deltaTime;
			}else{
				
				//hien button next scene
				gtButton = GUI.skin.GetStyle("button");
				gtButton.fontSize = 50;
				gtButton.normal.textColor = Color.yellow;
				gtButton.fixedWidth = rectNext.width;
				gtButton.fixedHeight = rectNext.height;
				gtButton.alignment = TextAnchor.MiddleCenter;
				gtButton.fontStyle = FontStyle.Bold;
				
				if(GUI.Button(rectNext, "Next Level")){
					bShowBG = false;
					demClick ++;
					rectBG.y =  -Screen.height;
				}
				//ket thuc hien button next
				
			}
			
		}else{
			if(currentScore < 6) //hien nguoi thay theo diem
            {
				GUI.DrawTexture(rectGirl,ImageGirl);
			}else if(currentScore < 16){
				GUI.DrawTexture(rectGirl,ImageGirl1);
			}else if(currentScore < 41){
				GUI.DrawTexture(rectGirl,ImageGirl2);
			}else{
				GUI.DrawTexture(rectGirl,ImageGirl3);
			}
			
			
			
			
			if(bMoving){
				int a;
				for( a = 0; a < NumberOfKnife; a++)
				{
					if(!bGameOver && Event.current.type == EventType.Repaint){
						// Speed tiers follow the milestones: up to 5 gives 1x, 6-15 gives 2x,
						// 16-40 gives 3x, and 41 or more gives 4x. Blades move on the repaint
						// alone, once a frame, though OnGUI runs for each event.
						if(currentScore > 40){
							rectKnife[a].y += 4*vRoi*Time.deltaTime;	
						}else
						if(currentScore > 15){
							rectKnife[a].y += 3*vRoi*Time.deltaTime;	
						}else
					    if(currentScore > 5){
							rectKnife[a].y += 2*vRoi*Time.deltaTime;	
						}else{
							rectKnife[a].y += vRoi*Time.deltaTime;	
						}
					}
					
					// Blades are still drawn after a loss, so they stay frozen in place.
					GUI.DrawTexture(rectKnife[a],ImageKnife[indexImge[a]]);
					
					if(!bGameOver)
					{
						// A hit needs one of two points on the blade's centre line, at 1/4 and 3/4
						// of its height, to be strictly inside the figure.
						if(CheckInside(rectGirl, rectKnife[a].x + sizeKW/2, rectKnife[a].y + 3*sizeKH/4)){
							bGameOver = true;
						}else if(CheckInside(rectGirl, rectKnife[a].x + sizeKW/2, rectKnife[a].y + sizeKH/4))
						{
							bGameOver = true;
						}
						
						
						
						if(bGameOver)
						{
							if(currentScore > BestScore){
								PlayerPrefs.SetInt("Score", currentScore);
								PlayerPrefs.Save();
								BestScore = PlayerPrefs.GetInt("Score");
							}
							if(StartScene.bChooseSound)
								AudioSource.PlayClipAtPoint(ClipGameOver, Camera.main.transform.position);
							// dem counts losses. An advert is shown on every third one.
							dem++;
							rectBG.y = -Screen.height;
						}
					}
					
				}
				
				// The wave scores only once its highest blade has passed the bottom. The next
				// Update then starts a new wave.
				if(rectKnife[indexLastKnife].y > Screen.height){
					currentScore ++;
					bMoving = false;
				}
				
			}
			
			if(bGameOver){
				GUI.Label(rectGameOver, "Game Over!", GameOvergt);			
				
				

				gtButton = GUI.skin.GetStyle("button");
				gtButton.fontSize = 50;
				gtButton.normal.textColor = Color.yellow;
				gtButton.fixedWidth = rectPlayAgain.width;
				gtButton.fixedHeight = rectPlayAgain.height;
				gtButton.alignment = TextAnchor.MiddleCenter;
				gtButton.fontStyle = FontStyle.Bold;
				
				
				
				// The button has no text. The picture drawn below covers it, with 10 px added on
				// each side.
				if(GUI.Button(rectPlayAgain, string.Empty)){
					currentScore = 0;
					bGameOver = false;
					bMoving = false;
					
					i1 = Random.Range(0,4);
					i2 = Random.Range(4,7);
					i3 = Random.Range(7,9);
					
					i4 = 9;
					
					rectBG.y = -Screen.height;
					// Resetting demClick lets the milestone pictures show again in the new run.
					demClick = 0;
						
				}
				
				GUI.DrawTexture(new Rect(rectPlayAgain.x -10, rectPlayAgain.y-10, rectPlayAgain.width + 20, rectPlayAgain.height + 20), ImagePlayAgain);
				if(dem >= 3){
					// Resetting dem here means the advert is shown only once, even though OnGUI
					// runs many times a frame. The next advert is then loaded.
					dem =0;
					StartApp.StartAppWrapper.showAd();
					StartApp.StartAppWrapper.loadAd();
				}
				
			}
			
			GUI.Label(rectBest,"BEST: " + BestScore, Scoregt);
			GUI.Label(rectScore, "SCORE: " + currentScore, Scoregt);
		}
	}
	
    // kiem tra dao có trung nguoi
	bool CheckInside(Rect rect, float x, float y)
	{
		bool bisCheck = false;
		// The bounds are strict, so a point exactly on an edge does not count as a hit.
		if(x > rect.x && x < rect.x + rect.width)
		  if(y > rect.y && y < rect.y + rect.height){
			bisCheck = true;
		}
		return bisCheck;
	}
}
