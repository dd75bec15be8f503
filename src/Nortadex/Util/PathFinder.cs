/*
 * Finds a route between two cells of an integer grid, where 0 is walkable and any other value
 * blocks, and returns it as a doubly linked list of row/column positions. The depth-first search
 * first builds a route with a fixed neighbour order. It then repeatedly searches from each route
 * cell for a detour that rejoins the route further along in fewer cells, and splices such detours
 * in until none is left. The breadth-first search numbers cells by step count from the start and
 * walks those numbers back down from the end. Both searches use the Data grid's tried array as
 * shared scratch state and clear it when they begin.
 */
using System;
namespace Nortadex.Util {
	/// <summary>
	/// path struct pos.
	/// </summary>
	public class Pos {
		/// <summary>
		/// A new position starts unlinked; Path.push and Path.headPush set its links.
		/// </summary>
		public Pos(int row, int col) {
			this.row = row;
			this.col = col;

			nextPos = null;
			prevPos = null;
		}

		/// <summary>
		/// row indexes the grid's first dimension (height) and col its second (width); ToString
		/// prints col as x and row as y.
		/// </summary>
		public int row {
			get;set; 
		} //y pos

		public int col {
			get;set;
		} //x pos

		public override string ToString(){
			return "x="+col+" y="+row;
		}

		// a pos have a next pos ,end pos next is null
		public Pos nextPos { 
			get;set;
		} //next point pos && if null == end point

		// a pos have a prev pos , head prev is null
		public Pos prevPos { 
			get;set;
		} //prev point pos && if null == head point
	}

	/// <summary>
	/// Path.
	/// </summary>
	public class Path {
		public Path () {
		}

		/// <summary>
		/// head and tail are also set directly by PathFinder when it splices routes and clears its
		/// queue, not only through the methods here.
		/// </summary>
		public Pos head {
			get;set;
		}

		public Pos tail {
			get;set;
		}

		/// <summary>
		/// push the specified row and col.
		/// </summary>
		public void push(int row,int col) {
			// Appends at the tail. Emptiness is judged by head alone, so a list emptied by
			// headPop, whose tail still points at the popped node, starts over cleanly here.
			if(head == null){//first pos
				head = new Pos(row,col);
				tail = head;
			}else{
				Pos temp = new Pos(row,col);
				tail.nextPos = temp;
				temp.prevPos = tail;
				tail = temp; //addEnd
			}
        }

		/// <summary>
		/// pop the end pos.
		/// </summary>
		public Pos pop(){
			// Returns the removed tail, or null on an empty list. Removing the only node (the one
			// with no prev link) empties both ends. The returned node keeps its prevPos link.
			Pos target = tail;
			if (target == null || target.prevPos == null) {//head
				head = null;
				tail = null;
			} else {
				tail = tail.prevPos;
				tail.nextPos = null;
			}
			return target;
		}

		/// <summary>
		/// headPush the specified row and col.
		/// </summary>
		public void headPush (int row, int col) {
			// Prepends in constant time; the breadth-first backtrack uses this so the route grows
			// from the end cell back toward the start.
			if(head == null){//head pos
				head = new Pos(row,col);
				tail = head;
			}else{
                Pos temp = new Pos(row, col);
                temp.nextPos = head;
                head.prevPos = temp;
                head = temp; //addHead
            }
        }

		/// <summary>
		/// headPop the head pos.
		/// </summary>
		public Pos headPop () {
			// Serves as the dequeue of the breadth-first queue. Emptying the list clears head
			// only; tail keeps the last node, and isNull, which checks head, still reports the
			// list as empty.
			if (head == null) {
				return null;
			}
			Pos target = head;
			if (head.nextPos != null) {
				head = head.nextPos;
				head.prevPos = null;
			}  else {
				head = null;
			}

            return target;
		}

		public bool isNull (){
			return head == null ? true : false;
		}

        public Pos getHead() {
            return head;
        }

        public Pos getTail(){
			return tail;
		}

		public void showPath(){
			Pos move = head;
			// An empty path logs a not-found line before the closing blank line.
			if(move == null){
				UnityEngine.Debug.Log("not find");
			}
			while(move != null){
				UnityEngine.Debug.Log("("+move.row+","+move.col+")");
				move = move.nextPos;
			}
			UnityEngine.Debug.Log("\n");
		}

		public Path copy(){
			// Rebuilds the list by pushing coordinates, so the copy has its own nodes and
			// relinking it leaves this path untouched.
			Path newP = new Path ();//head == null && tail == null 
			Pos move = head;
			while (move != null) {
				newP.push (move.row,move.col);
				move = move.nextPos;
			}
			return newP;	
		}

		/// <summary>
		/// Returns the first node from head whose coordinates match, or null when none does.
		/// </summary>
		public Pos find(int row,int col){
			Pos target = head;
			while (target != null) {
				if(target.row == row && target.col == col){
					break;
				}
				target = target.nextPos;
			}
			return target;
		}

		public Pos find(Pos p){
			// Reads p.row directly, so a null argument throws.
			return find (p.row,p.col);
		}

		public int length(){
			int l = 0;
			Pos target = head;
			while (target != null) {
				l++;
				target = target.nextPos;
			}
			return l;
		}

		//从head开始计算到指定点的距离
		public int length(int row,int col){
			// Gives the 1-based position of the first matching cell, or -1 if the cell is absent.
			// For (0,0)->(0,1)->(1,1), length(0,1) returns 2.
			int count = 0;
			bool isFind = false;
			Pos target = head;
			while (target != null) {
				count++;
				if(target.row == row && target.col == col){
					isFind = true;
					break;
				}
				target = target.nextPos;
			}
			if(!isFind){
				count = -1;//not find
			}
			return count;
		}

		//从指定点开始，开始计算，寻找结束点，-1:没有找到
		public int length(int startPosRow,int startPosCol,int endPosRow,int endPosCol){
			// Counts the cells from start to end with both included, looking for end only from
			// start onward. start equal to end gives 1; an end that is absent or lies before start
			// gives -1. pushToModifyPath uses this as the route distance a detour must beat.
			int count = 0;
			bool isFind = false;
			Pos target = head;
			while(target != null){
				if(target.row == startPosRow && target.col == startPosCol) {
					isFind = true;
					break;
				}
				target = target.nextPos;
			}
			if(!isFind){
				return -1;
			}
			isFind = false;
			while(target != null){
				count++;
				if (target.row == endPosRow && target.col == endPosCol) {
					isFind = true;
					break;
				}
				target = target.nextPos;
			}
			if(!isFind){
				return -1;
			}
			return count;
		}
	}

	/// <summary>
	///     base : 0 表示可以走的路线，非零的整数表示障碍物
	///		 tried : 0 表示没有尝试过， 1 表示尝试过
	///    leftTop : 0 0 (row col)
	/// </summary>
	public class Data {
		/// <summary>
		/// Dimension 0 is rows (height) and dimension 1 is columns (width). The caller's array is
		/// kept by reference, so changes made to it outside show up in later searches; triedData is
		/// a fresh array.
		/// </summary>
		public Data (int[,] intArray) {
			width = intArray.GetLength (1);
			height = intArray.GetLength (0);
			baseData = intArray;
			triedData = new int[height,width];

			int count = 0;
			for (int row = 0; row < height; row++) {
				for (int col = 0; col < width; col++) {
					triedData[row,col] = 0;
					count++;
				}
			}
		}

        public int[,] baseData {
            get; set;
        }//可以通行的路线

        /// <summary>
        /// Scratch marks shared by all searches. In the depth-first search, 1 marks a dead end or a
        /// removed cell and 2 marks a cell on the current route. The breadth-first search instead
        /// stores step numbers here, starting with 1 at the start cell.
        /// </summary>
        public int[,] triedData {
			get;set;
		}//尝试过的路线

		public int width {
			get;set;
		}//数组宽度

		public int height {
			get;set;
		}//数组高度

		/// <summary>
		/// Prints row by row through Console, not through the Unity log that Path.showPath uses.
		/// </summary>
		public void printBaseData(){
			Console.WriteLine ("-------------base data-------------");
			for (int row = 0; row < height; row++) {
				for (int col = 0; col < width; col++) {
					Console.Write(baseData[row,col]+" ");
				}
				Console.Write("\n");
			}
			Console.WriteLine ("-------------------------------");
		}

		public void printTriedData(){
			Console.WriteLine ("-------------tried data-------------");
			for (int row = 0; row < height; row++) {
				for (int col = 0; col < width; col++) {
					Console.Write(triedData[row,col]+" ");
				}
				Console.Write("\n");
			}
			Console.WriteLine ("-------------------------------");
		}
	}

	/// <summary>
	/// result of pushing a pos to a path
	/// </summary>
	public enum PushResult{
		/// <summary>
		/// success means the cell was appended and the search goes on from it. fail means the cell
		/// was rejected and the next direction is tried. found means the appended cell is the goal,
		/// or, during a detour search, a route cell worth rejoining.
		/// </summary>
		success,
		fail,
		found
	}

	public class PathFinder {

		/// <summary>
		/// startPos must lie inside the grid, because both searches index its cell directly; endPos
		/// is only ever compared against.
		/// </summary>
		public PathFinder (int[,] datas,Pos startPos,Pos endPos){
			data = new Data (datas);
			this.startPos = startPos;
			this.endPos = endPos;
		}

        //寻找的开始点
        public Pos startPos {
            get; 
            set;
        }

        //寻找的结束点
        public Pos endPos {
            get; 
            set;
        }

        public Data data {
            get; 
            set;
        }

        /// <summary>
        /// Accepts a cell only if it is inside the grid, walkable, and neither a dead end (1) nor
        /// already on the route (2). It is appended and marked 2, so the route never crosses
        /// itself. found is reported after appending, so the path already ends at the goal.
        /// </summary>
        private PushResult pushToPath(int row, int col, Path path) {
            if (row >= 0 && row < data.height && col >= 0 && col < data.width && data.baseData[row, col] == 0 && data.triedData[row, col] != 1 && data.triedData[row, col] != 2) {
                path.push(row, col);
                data.triedData[row, col] = 2;
                Pos target = path.getTail();
                if (target.row == endPos.row && target.col == endPos.col) {
                    return PushResult.found;
                }
                return PushResult.success;
            }
            return PushResult.fail;
        }

        /// <summary>
        /// A fresh cell (0) extends the detour and is marked 1. A route cell (2) ends the detour
        /// only as a shortcut, meaning the route's cell count from the detour head to it exceeds
        /// the detour's count once the cell is appended. For route A,B,C,D and detour [A,X]
        /// reaching D: 4 &gt; 2+1, so D is appended and found is returned. If D lay before A on the
        /// route, length would give -1 and the cell would fail.
        /// </summary>
        private PushResult pushToModifyPath(int row, int col, Path path, Path srcPath) {
            if (row >= 0 && row < data.height && col >= 0 && col < data.width && data.baseData[row, col] == 0 && data.triedData[row, col] != 1) {
                if (data.triedData[row, col] == 2) {
                    if (srcPath.length(path.head.row, path.head.col, row, col) > path.length() + 1) {
                        path.push(row, col);
                        return PushResult.found;
                    }
                    return PushResult.fail;
                }
                else {
                    path.push(row, col);
                    data.triedData[row, col] = 1;
                    return PushResult.success;
                }
            }
            return PushResult.fail;
        }

        /// <summary>
        /// 获得深度优先的路径
        /// </summary>
        /// <returns>The path depth first.</returns>
        public Path getPathDepthFirst() {
            // Returns null when no route exists at all.
            Path srcPath = _getSrcPath();
            if (srcPath == null) {
                return null;
            }

            // Clears the dead-end marks (1) so detour searches may pass through those cells again,
            // while route cells keep 2 so that pushToModifyPath can recognise them.
            for (int row = 0; row < data.height; row++) {
                for (int col = 0; col < data.width; col++) {
                    if (data.triedData[row, col] == 1) {
                        data.triedData[row, col] = 0;
                    }
                }
            }

            // Shortens the route in place; srcPath still refers to the same Path object
            // afterwards.
            modifyPath(ref srcPath);
            return srcPath;
        }

        /// <summary>
        /// 获得最初的路径
        /// </summary>
        private Path _getSrcPath() {
            // Runs a depth-first walk that keeps the current branch as the path. Each round tries
            // row-1 first, then col+1, row+1 and col-1. On a success it restarts the round from
            // the new tail.
            Path path = new Path();
            path.push(startPos.row, startPos.col);
            // Clears the marks left by any earlier search; the start is marked 2 so it is never
            // re-entered.
            Array.Clear(data.triedData, 0, data.triedData.Length);
            data.triedData[startPos.row, startPos.col] = 2;
            PushResult rs = PushResult.fail;
            while (!path.isNull()) {
                Pos tailPos = path.getTail();
                //   0  -2  // (row,col)->(tailPos.row-1,tailPos.col)
                //  -1   1  // (row,col)->(tailPos.row,tailPos.col+1)
                //   2  -3  // (row,col)->(tailPos.row+1,tailPos.col)
                //  -4  -5  // (row,col)->(tailPos.row,tailPos.col-1)
                rs = pushToPath(tailPos.row - 1, tailPos.col, path);
                // Keeps stepping to row-1 while that succeeds. tailPos follows the new tail, so
                // the other directions are tried from the cell where this run stopped.
                while (rs == PushResult.success) {
                    tailPos = path.getTail();
                    rs = pushToPath(tailPos.row - 1, tailPos.col, path);
                }
                if (rs == PushResult.found) {//end
                    break;
                }
                // Any success here restarts the round through continue, so row-1 is tried first
                // again from the new cell.
                rs = pushToPath(tailPos.row, tailPos.col + 1, path);
                if (rs == PushResult.success) {//step2
                    continue;
                }

                if (rs == PushResult.found) {//end
                    break;
                }

                rs = pushToPath(tailPos.row + 1, tailPos.col, path);
                if (rs == PushResult.success) {//step3
                    continue;
                }

                if (rs == PushResult.found) {//end
                    break;
                }

                rs = pushToPath(tailPos.row, tailPos.col - 1, path);
                if (rs == PushResult.success) {//step4
                    continue;
                }

                if (rs == PushResult.found) {//end
                    break;
                }


                //无处可走
                tailPos = path.pop();
                // A cell with no open neighbour is popped and marked 1 so that no later branch
                // enters it. Once the start itself is popped the path is empty and the loop ends
                // with rs at fail.
                data.triedData[tailPos.row, tailPos.col] = 1;
            }
            // rs is found only when the loop was left by break; an emptied path leaves it at fail,
            // which gives null.
            if (rs == PushResult.found) {
                return path;
            }
            else {
                return null;
            }
        }

        /// <summary>
        /// Splices a detour into the route. newPath runs from a route cell (src1) through fresh
        /// cells to a later route cell (src2). Afterwards src1 links to the detour's second node
        /// and the detour's last node takes src2's place, while newPath is reused to hold the
        /// cut-out cells between them.
        /// </summary>
        private void getModifiedPath(Path newPath, ref Path srcPath) {
            Pos move = newPath.head;
            while (move != null) {
                // The detour's cells join the route, so they are marked 2 for later detour
                // searches.
                data.triedData[move.row, move.col] = 2;
                move = move.nextPos;
            }

            // Both ends must already be on the route. If either is missing, an error line is
            // logged and the route's links are left unchanged.
            Pos src1 = srcPath.find(newPath.head);
            if (src1 == null) {
                Console.WriteLine("ERROR: find pos null");
                return;
            }

            Pos src2 = srcPath.find(newPath.getTail());
            if (src2 == null) {
                Console.WriteLine("ERROR: find pos null");
                return;
            }

            // The detour's end node takes src2's successor. When src2 was the route's tail, the
            // detour's end node becomes the new tail instead.
            newPath.tail.nextPos = src2.nextPos;
            if (src2.nextPos != null) {
                newPath.tail.nextPos.prevPos = newPath.tail;
                src2.nextPos = null;
                if (src2.prevPos == null) {
                    Console.WriteLine("ERROR: prev pos null");
                    return;
                }
            }
            else {
                if ( src2.prevPos == null) {
                    Console.WriteLine("ERROR: prev pos null");
                    return;
                }
                srcPath.tail = newPath.tail;
            }
            // newPath now ends at src2's predecessor. src2 drops out of the route, replaced by the
            // detour's own end node with the same coordinates.
            newPath.tail = src2.prevPos;
            newPath.tail.nextPos = null;


            // The detour's head duplicates src1, so src1 links to the detour's second node, and
            // src1's old successor becomes the head of the cut-out list. With route A,B,C,D and
            // detour A',X,D', the route becomes A,X,D' and newPath holds B,C.
            Pos temp = src1.nextPos;
            src1.nextPos = newPath.head.nextPos;
            newPath.head = temp;
            temp.prevPos = null;
            src1.nextPos.prevPos = src1;


            // Cut-out cells are marked 1, so pushToModifyPath rejects them in later detour
            // searches.
            move = newPath.head;
            while (move != null) {
                data.triedData[move.row, move.col] = 1;
                move = move.nextPos;
            }
        }

        /// <summary>
        /// Repeats passes until a pass finds no shortcut. Every accepted detour has fewer cells
        /// than the stretch it replaces, so the route shrinks with each true result and the loop
        /// ends.
        /// </summary>
        public void modifyPath(ref Path srcPath) {
            while (_modifyPath(ref srcPath)) ;
        }

        /// <summary>
        /// 修改路径，得到多种路径中最短的
        /// </summary>
        /// <returns><c>true</c>, if path was modifyed, <c>false</c> otherwise.</returns>
        /// <param name="srcPath">Source path.</param>
        private bool _modifyPath(ref Path srcPath) {
            // Uses each route cell in turn, from the head, as the root of a depth-first detour
            // search with the same direction order as _getSrcPath. It splices the first shortcut
            // found and returns true, and returns false once every root is exhausted. Cells marked
            // 1 by a search stay marked unless a splice puts them on the route, so later roots and
            // passes skip them.
            Pos move;
            move = srcPath.head;
            while (move != null) {
                Path path = new Path();
                path.push(move.row, move.col);
                PushResult rs = PushResult.fail;
                while (!path.isNull()) {
                    Pos tailPos = path.getTail();
                    //   0  -2  // (row,col)->(tailPos.row-1,tailPos.col)
                    //  -1   1  // (row,col)->(tailPos.row,tailPos.col+1)
                    //   2  -3  // (row,col)->(tailPos.row+1,tailPos.col)
                    //  -4  -5  // (row,col)->(tailPos.row,tailPos.col-1)
                    rs = pushToModifyPath(tailPos.row - 1, tailPos.col, path, srcPath);
                    while (rs == PushResult.success) {
                        tailPos = path.getTail();
                        rs = pushToModifyPath(tailPos.row - 1, tailPos.col, path, srcPath);
                    }
                    if (rs == PushResult.found) {//end
                        // The splice relinks srcPath while move still points into it, so the pass
                        // returns at once and modifyPath starts a new pass from the head.
                        getModifiedPath(path, ref srcPath);
                        return true;
                    }

                    rs = pushToModifyPath(tailPos.row, tailPos.col + 1, path, srcPath);
                    if (rs == PushResult.success) {//step2
                        continue;
                    }

                    if (rs == PushResult.found) {//end
                        getModifiedPath(path, ref srcPath);
                        return true;
                    }

                    rs = pushToModifyPath(tailPos.row + 1, tailPos.col, path, srcPath);
                    if (rs == PushResult.success) {//step3
                        continue;
                    }

                    if (rs == PushResult.found) {//end
                        getModifiedPath(path, ref srcPath);
                        return true;
                    }

                    rs = pushToModifyPath(tailPos.row, tailPos.col - 1, path, srcPath);
                    if (rs == PushResult.success) {//step4
                        continue;
                    }

                    if (rs == PushResult.found) {//end
                        getModifiedPath(path, ref srcPath);
                        return true;
                    }


                    //无处可走
                    tailPos = path.pop();
                    // The root cell is popped last and is not marked 1, because it is still on the
                    // route and must keep its 2.
                    if (!path.isNull()) {
                        data.triedData[tailPos.row, tailPos.col] = 1;
                    }
                }
                move = move.nextPos;
            }
            return false;
        }

        /// <summary>
        /// Labels an untried walkable cell with its step number and enqueues it. On reaching the
        /// end, the queue is emptied and refilled with just the end cell, so helper becomes the
        /// seed of the result path.
        /// </summary>
        private bool _handlerOnePosCheckFind(int row, int col, int count, Path helper) {
            if (row >= 0 && row < data.height && col >= 0 && col < data.width && data.baseData[row, col] == 0 && data.triedData[row, col] == 0) {
                data.triedData[row, col] = count;
                helper.push(row, col);

                if (row == endPos.row && col == endPos.col) {
                    helper.head = null;
                    helper.push(row, col);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts a neighbour that carries the expected step number, prepends it, and lowers count
        /// to that number minus one. baseData needs no check here, since only cells the forward
        /// search reached carry numbers.
        /// </summary>
        private bool _handleOnePosToPath(int row, int col, ref int count, Path helper) {
            if (row >= 0 && row < data.height && col >= 0 && col < data.width && data.triedData[row, col] == count) {
                helper.headPush(row, col);
                count = data.triedData[row, col] - 1;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获得广度优先的路径
        /// </summary>
        /// <returns>The path range first.</returns>
        public Path getPathRangeFirst() {
            // The start is numbered 1 and each newly reached cell gets its parent's number plus
            // one. Neighbours are tried in the order row-1, row+1, col-1, col+1.
            int count = 1;
            Path helper = new Path();
            helper.push(startPos.row, startPos.col);
            Array.Clear(data.triedData, 0, data.triedData.Length);
            data.triedData[startPos.row, startPos.col] = count;
            bool isFind = false;
            while (!helper.isNull()) {
                // Cells leave the head in the order they were queued at the tail, which gives the
                // breadth-first order.
                Pos posNow = helper.headPop();
                count = data.triedData[posNow.row, posNow.col] + 1;   //next count
                if (_handlerOnePosCheckFind(posNow.row - 1, posNow.col, count, helper)) {// (row-1,col)
                    isFind = true;
                    break;
                }

                if (_handlerOnePosCheckFind(posNow.row + 1, posNow.col, count, helper)) {// (row+1,col)
                    isFind = true;
                    break;
                }

                if (_handlerOnePosCheckFind(posNow.row, posNow.col - 1, count, helper)) {// (row,col-1)
                    isFind = true;
                    break;
                }

                if (_handlerOnePosCheckFind(posNow.row, posNow.col + 1, count, helper)) {// (row,col+1)
                    isFind = true;
                    break;
                }


            }
            if (isFind) {

                Pos temp = helper.getHead();
                // Walks back from the end cell. If the end has number n, count starts at n-1 and
                // one neighbour with each lower number is prepended. For example, on an open row
                // with start (0,0) and end (0,2) the numbers are 1,2,3: count 2 adds (0,1), count
                // 1 adds (0,0), and count 0 stops.
                count = data.triedData[temp.row, temp.col] - 1;

                // Every cell numbered k>1 was numbered from a neighbour numbered k-1, so one of
                // the four checks always succeeds and the loop reaches the start.
                while (count >= 1) {

                    if (_handleOnePosToPath(temp.row - 1, temp.col, ref count, helper)) {// (row-1,col)
                        temp = helper.getHead();
                        continue;
                    }

                    if (_handleOnePosToPath(temp.row + 1, temp.col, ref count, helper)) {// (row+1,col)
                        temp = helper.getHead();
                        continue;
                    }

                    if (_handleOnePosToPath(temp.row, temp.col - 1, ref count, helper)) {// (row,col-1)
                        temp = helper.getHead();
                        continue;
                    }

                    if (_handleOnePosToPath(temp.row, temp.col + 1, ref count, helper)) {// (row,col+1)
                        temp = helper.getHead();
                        continue;
                    }
                }

                // Replaces the step numbers with 1 on the route cells and 0 everywhere else, so
                // after a successful search triedData marks just the route.
                for (int irow = 0; irow < data.height; irow++) {
                    for (int icol = 0; icol < data.width; icol++) {
                        data.triedData[irow, icol] = 0;
                    }
                }
                temp = helper.head;

                while (temp != null) {
                    data.triedData[temp.row, temp.col] = 1;
                    temp = temp.nextPos;
                }

                return helper;
            }
            // When the queue runs dry without reaching the end, null is returned and triedData
            // keeps the step numbers.
            return null;
        }
    }
}
